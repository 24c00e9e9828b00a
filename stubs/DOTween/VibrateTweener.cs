// Stand-in for DOTween (DG.Tweening), written for this project from the game's calls.
using System;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Punch and shake: adds an oscillating offset to the start value and returns to it at the end.
    /// Punch: offset = punch * sin(pi * n * p) * (1 - p), n = max(1, round(vibrato * duration)) half waves;
    /// the swings to the opposite side are scaled by elasticity (0 = never past the start value).
    /// Shake: n = max(1, round(vibrato * duration)) random offsets within strength (fading towards the end
    /// when fadeOut), linearly joined, starting and ending at zero offset.
    /// </summary>
    internal sealed class VibrateTweener : Tweener
    {
        private static int _seed = 1;

        private readonly DOGetter<Vector3> _getter;
        private readonly DOSetter<Vector3> _setter;
        private readonly Func<float, Vector3> _offset;
        private Vector3 _startValue;

        private VibrateTweener(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, float duration,
            Func<float, Vector3> offset) : base(target, duration)
        {
            _getter = getter;
            _setter = setter;
            _offset = offset;
        }

        internal static VibrateTweener Punch(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter,
            Vector3 punch, float duration, int vibrato, float elasticity)
        {
            int halfWaves = Math.Max(1, (int)Math.Round(vibrato * duration));
            float elastic = Math.Max(0f, Math.Min(1f, elasticity));
            return new VibrateTweener(target, getter, setter, duration, p =>
            {
                float s = (float)Math.Sin(Math.PI * halfWaves * p);
                if (s < 0f)
                    s *= elastic;
                return punch * (s * (1f - p));
            });
        }

        internal static VibrateTweener Shake(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter,
            Vector3 strength, float duration, int vibrato, float randomness, bool fadeOut)
        {
            int count = Math.Max(1, (int)Math.Round(vibrato * duration));
            System.Random random = new System.Random(_seed++);
            Vector3[] points = new Vector3[count + 2];
            points[0] = Vector3.zero;
            points[count + 1] = Vector3.zero;
            float spread = Math.Max(0f, Math.Min(180f, randomness)) / 180f;
            Vector3 previous = new Vector3(1f, 0f, 0f);
            for (int i = 1; i <= count; i++)
            {
                // a new direction, turned away from the previous one (opposite side, varied by randomness)
                float rx = (float)(random.NextDouble() * 2.0 - 1.0);
                float ry = (float)(random.NextDouble() * 2.0 - 1.0);
                float rz = (float)(random.NextDouble() * 2.0 - 1.0);
                Vector3 direction = new Vector3(-previous.x + rx * spread * 2f, -previous.y + ry * spread * 2f,
                    -previous.z + rz * spread * 2f);
                float length = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y +
                                                direction.z * direction.z);
                direction = length > 0.0001f ? new Vector3(direction.x / length, direction.y / length, direction.z / length)
                    : new Vector3(1f, 0f, 0f);
                previous = direction;
                float fade = fadeOut ? 1f - (float)(i - 1) / count : 1f;
                points[i] = new Vector3(direction.x * strength.x * fade, direction.y * strength.y * fade,
                    direction.z * strength.z * fade);
            }
            return new VibrateTweener(target, getter, setter, duration, p =>
            {
                float position = p * (count + 1);
                int index = Math.Min(count, (int)Math.Floor(position));
                float local = position - index;
                Vector3 a = points[index];
                Vector3 b = points[index + 1];
                return a + (b - a) * local;
            });
        }

        internal override void Startup()
        {
            _startValue = _getter();
        }

        internal override void Apply(float easedProgress, bool internalCallbacks)
        {
            if (easedProgress >= 1f)
                _setter(_startValue);
            else
                _setter(_startValue + _offset(easedProgress));
        }
    }
}
