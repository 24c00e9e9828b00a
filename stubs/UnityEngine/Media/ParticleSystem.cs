// Stand-in for UnityEngine.ParticleSystem, written for this project from the game's calls: whether it emits.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        private bool _playing;

        public bool isPlaying => _playing;

        /// <summary>Starts emitting (with the particle systems below it, by default).</summary>
        public void Play(bool withChildren = true)
        {
            foreach (var system in Systems(withChildren))
                system._playing = true;
        }

        public void Stop(bool withChildren = true)
        {
            foreach (var system in Systems(withChildren))
                system._playing = false;
        }

        private ParticleSystem[] Systems(bool withChildren) =>
            withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
    }
}
