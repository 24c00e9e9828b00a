// Stand-in for DOTween (DG.Tweening), written for this project from the game's calls.
namespace DG.Tweening
{
    /// <summary>Chained settings for tweens and sequences.</summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null && t.active)
                t.easeType = ease;
            return t;
        }

        /// <summary>Number of cycles; -1 loops forever.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            if (t != null && t.active)
            {
                t.loops = loops < 0 ? -1 : loops == 0 ? 1 : loops;
                t.loopType = loopType;
            }
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null && t.active)
                t.delay = delay;
            return t;
        }

        /// <summary>Sets (replaces) the callback fired when the tween completes.</summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && t.active)
                t.onComplete = action;
            return t;
        }

        /// <summary>Adds the tween at the end of the sequence.</summary>
        public static Sequence Append(this Sequence s, Tween t)
        {
            if (s != null && s.active)
                s.AddAppended(t);
            return s;
        }

        /// <summary>Adds the tween at the start time of the last appended tween.</summary>
        public static Sequence Join(this Sequence s, Tween t)
        {
            if (s != null && s.active)
                s.AddJoined(t);
            return s;
        }

        /// <summary>Adds a callback at the end of the sequence.</summary>
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            if (s != null && s.active)
                s.AddCallback(callback);
            return s;
        }
    }
}
