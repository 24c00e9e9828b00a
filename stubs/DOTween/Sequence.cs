// Stand-in for DOTween (DG.Tweening), written for this project from the game's calls.
// A sequence plays its tweens and callbacks on one timeline: Append puts an item at the current end,
// Join at the start of the last appended item, AppendCallback at the current end. Nested tweens read their
// start values when the sequence reaches them. Loops on a sequence are not supported here.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    /// <summary>A timeline of tweens and callbacks.</summary>
    public sealed class Sequence : Tween
    {
        private sealed class Item
        {
            public float start;
            public Tween tween;
            public TweenCallback callback;
            public bool fired;
        }

        private readonly List<Item> _items = new List<Item>();
        private float _lastAppendStart;

        internal Sequence() : base(Ease.Linear)
        {
        }

        internal Sequence AddTween(Tween tween, float start)
        {
            if (tween == null || !tween.active)
                return this;
            TweenManager.Remove(tween);
            tween.parent = this;
            _items.Add(new Item { start = start, tween = tween });
            duration = Math.Max(duration, start + tween.FullLength);
            return this;
        }

        internal Sequence AddAppended(Tween tween)
        {
            _lastAppendStart = duration;
            return AddTween(tween, duration);
        }

        internal Sequence AddJoined(Tween tween)
        {
            return AddTween(tween, _lastAppendStart);
        }

        internal Sequence AddCallback(TweenCallback callback)
        {
            _items.Add(new Item { start = duration, callback = callback });
            return this;
        }

        internal override void Apply(float easedProgress, bool internalCallbacks)
        {
            float position = easedProgress * duration;
            for (int i = 0; i < _items.Count && active; i++)
            {
                Item item = _items[i];
                if (position < item.start && easedProgress < 1f)
                    continue;
                if (item.tween != null)
                {
                    float local = position - item.start;
                    if (easedProgress >= 1f)
                        local = item.tween.FullLength;
                    item.tween.GotoElapsed(local, internalCallbacks);
                }
                else if (!item.fired)
                {
                    item.fired = true;
                    if (internalCallbacks)
                        item.callback?.Invoke();
                }
            }
        }

        internal override void OnKilled()
        {
            foreach (Item item in _items)
            {
                if (item.tween != null)
                    item.tween.KillSilently();
            }
        }
    }
}
