// Stand-in for DOTween (DG.Tweening), written for this project from the game's calls.
//
// How tweens run here:
// - A tween is driven by the frame loop (TweenManager, on Engine.AfterUpdate) with Time.deltaTime.
//   A tween created during a frame gets its first time step in the next frame, so a tween of duration d
//   reaches its end after d seconds of game time.
// - Its start value is read when it starts (after its delay); the end value is set exactly at the end.
// - Punch and shake tweens oscillate around the start value and return to it at the end.
// - OnComplete/onComplete fires in the frame the tween ends; then the tween is killed (auto-kill).
// - A tween whose target is a destroyed UnityEngine.Object is killed silently.
// - Complete() has no effect on a tween with infinite loops (-1), as in DOTween.
using System;

namespace DG.Tweening
{
    /// <summary>A Tweener or a Sequence.</summary>
    public abstract class Tween
    {
        /// <summary>What the tween animates (set by the DO… shortcuts).</summary>
        public object target;

        /// <summary>Called when the tween reaches its end (all loops included).</summary>
        public TweenCallback onComplete;

        /// <summary>True until the tween is killed.</summary>
        public bool active { get; internal set; }

        // summed frame times fall a little short of the exact duration: this close to the end counts as the end
        private const float EndTolerance = 1e-4f;

        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease easeType;
        internal Sequence parent;
        internal float elapsed;
        internal float createdTime;
        internal bool isComplete;
        private bool _startupDone;

        internal Tween(Ease defaultEase)
        {
            easeType = defaultEase;
            active = true;
            TweenManager.Add(this);
        }

        /// <summary>Delay plus all loops; infinite for endless loops.</summary>
        internal float FullLength
        {
            get
            {
                if (loops < 0)
                    return float.PositiveInfinity;
                return delay + duration * Math.Max(1, loops);
            }
        }

        /// <summary>Reads the start values (called once, when the delay is over).</summary>
        internal virtual void Startup()
        {
        }

        /// <summary>Applies the state at the given eased progress of the current cycle.</summary>
        internal abstract void Apply(float easedProgress, bool internalCallbacks);

        internal bool IsTargetDestroyed()
        {
            UnityEngine.Object unityObject = target as UnityEngine.Object;
            return target is UnityEngine.Object && unityObject == null;
        }

        /// <summary>Moves the tween to the given time since it was started (delay included).</summary>
        internal void GotoElapsed(float time, bool callbacks)
        {
            if (!active || isComplete)
                return;
            elapsed = time;
            if (time < delay - EndTolerance)
                return;
            if (IsTargetDestroyed())
            {
                KillSilently();
                return;
            }
            if (!_startupDone)
            {
                _startupDone = true;
                Startup();
            }

            float t = Math.Max(0f, time - delay);
            bool done = loops >= 0 && t >= duration * Math.Max(1, loops) - EndTolerance;
            float progress;
            int cycle;
            if (done)
            {
                cycle = Math.Max(1, loops) - 1;
                progress = 1f;
            }
            else if (duration <= 0f)
            {
                cycle = 0;
                progress = 1f;
            }
            else
            {
                cycle = (int)Math.Floor(t / duration);
                progress = (t - cycle * duration) / duration;
            }
            if (loopType == LoopType.Yoyo && cycle % 2 == 1)
                progress = 1f - progress;

            float eased = progress >= 1f ? 1f : progress <= 0f ? 0f : EaseCurves.Evaluate(easeType, progress);
            Apply(eased, callbacks);

            if (done && active)
            {
                isComplete = true;
                if (callbacks || parent == null)
                    onComplete?.Invoke();
                if (parent == null)
                    KillSilently();
            }
        }

        /// <summary>Advances the tween by one frame's time step.</summary>
        internal void Step(float deltaTime)
        {
            GotoElapsed(elapsed + deltaTime, true);
        }

        /// <summary>Jumps to the end; fires onComplete (and a sequence's inner callbacks if asked).</summary>
        internal void CompleteNow(bool withCallbacks)
        {
            if (!active || isComplete || loops < 0)
                return;
            GotoElapsed(FullLength, withCallbacks);
        }

        /// <summary>Removes the tween without callbacks.</summary>
        internal void KillSilently()
        {
            if (!active)
                return;
            active = false;
            TweenManager.Remove(this);
            OnKilled();
        }

        internal virtual void OnKilled()
        {
        }
    }
}
