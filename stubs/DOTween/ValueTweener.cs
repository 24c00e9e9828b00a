// Stand-in for DOTween (DG.Tweening), written for this project from the game's calls.
using System;
using DG.Tweening.Core;

namespace DG.Tweening
{
    /// <summary>Tweens a value from the getter's value at start to the end value.</summary>
    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly DOGetter<T> _getter;
        private readonly DOSetter<T> _setter;
        private readonly T _endValue;
        private readonly Func<T, T, float, T> _lerp;
        private T _startValue;

        public ValueTweener(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration,
            Func<T, T, float, T> lerp) : base(target, duration)
        {
            _getter = getter;
            _setter = setter;
            _endValue = endValue;
            _lerp = lerp;
        }

        internal override void Startup()
        {
            _startValue = _getter();
        }

        internal override void Apply(float easedProgress, bool internalCallbacks)
        {
            if (easedProgress >= 1f)
                _setter(_lerp(_startValue, _endValue, 1f));
            else
                _setter(_lerp(_startValue, _endValue, easedProgress));
        }
    }
}
