// Stand-in for DOTween (DG.Tweening), written for this project from the game's calls.
namespace DG.Tweening
{
    /// <summary>Control of running tweens.</summary>
    public static class TweenExtensions
    {
        /// <summary>True while the tween has not been killed.</summary>
        public static bool IsActive(this Tween t)
        {
            return t != null && t.active;
        }

        /// <summary>Kills the tween; with complete it first jumps to the end and fires onComplete.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active)
                return;
            if (complete)
                t.CompleteNow(false);
            t.KillSilently();
        }

        /// <summary>withCallbacks: a sequence also fires its inner callbacks on the way.</summary>
        public static void Complete(this Tween t, bool withCallbacks)
        {
            if (t == null || !t.active)
                return;
            t.CompleteNow(withCallbacks);
        }
    }
}
