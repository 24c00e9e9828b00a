// Stand-in for DOTween (DG.Tweening), written for this project from the game's calls.
namespace DG.Tweening
{
    /// <summary>Tweens not bound to an object.</summary>
    public static class DOVirtual
    {
        private sealed class DelayTween : Tweener
        {
            public DelayTween(TweenCallback callback, float delay) : base(callback, delay)
            {
                easeType = Ease.Linear;
                onComplete = callback;
            }

            internal override void Apply(float easedProgress, bool internalCallbacks)
            {
            }
        }

        /// <summary>Calls the callback after the delay (game time here, as the game never scales time).</summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return new DelayTween(callback, delay);
        }
    }
}
