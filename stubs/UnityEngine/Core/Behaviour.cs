// Stand-in for UnityEngine.Behaviour, written for this project from the game's calls.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                if (owner != null)
                    Engine.Refresh(owner);
            }
        }

        internal override bool IsEnabled => _enabled;

        public bool isActiveAndEnabled => _enabled && owner != null && owner.activeInHierarchy;
    }
}
