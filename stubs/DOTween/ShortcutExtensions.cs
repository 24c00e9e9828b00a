// Stand-in for DOTween (DG.Tweening), written for this project from the game's calls.
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>DO… shortcuts on Transform. Move/scale/rotate tweens start from the value at their start.</summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return new ValueTweener<Vector3>(target, () => target.position, x => target.position = x, endValue,
                duration, snapping ? Lerps.VectorSnapped : Lerps.Vector);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return new ValueTweener<float>(target, () => target.position.x, x =>
            {
                Vector3 p = target.position;
                target.position = new Vector3(x, p.y, p.z);
            }, endValue, duration, snapping ? Lerps.FloatSnapped : Lerps.Float);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration,
            bool snapping = false)
        {
            return new ValueTweener<Vector3>(target, () => target.localPosition, x => target.localPosition = x,
                endValue, duration, snapping ? Lerps.VectorSnapped : Lerps.Vector);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration,
            bool snapping = false)
        {
            return new ValueTweener<float>(target, () => target.localPosition.x, x =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(x, p.y, p.z);
            }, endValue, duration, snapping ? Lerps.FloatSnapped : Lerps.Float);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration,
            bool snapping = false)
        {
            return new ValueTweener<float>(target, () => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(p.x, y, p.z);
            }, endValue, duration, snapping ? Lerps.FloatSnapped : Lerps.Float);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new ValueTweener<Vector3>(target, () => target.localScale, x => target.localScale = x, endValue,
                duration, Lerps.Vector);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return new ValueTweener<float>(target, () => target.localScale.x, x =>
            {
                Vector3 s = target.localScale;
                target.localScale = new Vector3(x, s.y, s.z);
            }, endValue, duration, Lerps.Float);
        }

        /// <summary>Rotates the local euler angles the shortest way to endValue.</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return new ValueTweener<Vector3>(target, () => target.localEulerAngles,
                x => target.localRotation = Quaternion.Euler(x), endValue, duration, Lerps.EulerShortest);
        }

        /// <summary>Punches the local position towards punch and back.</summary>
        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10,
            float elasticity = 1f, bool snapping = false)
        {
            // The snapping argument is accepted but ignored here, so positions are never rounded
            // to whole values, unlike DOTween, where snapping rounds the tweened values to
            // integers.
            return VibrateTweener.Punch(target, () => target.localPosition, x => target.localPosition = x, punch,
                duration, vibrato, elasticity);
        }

        /// <summary>Punches the local scale towards localScale + punch and back.</summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10,
            float elasticity = 1f)
        {
            return VibrateTweener.Punch(target, () => target.localScale, x => target.localScale = x, punch,
                duration, vibrato, elasticity);
        }

        /// <summary>Shakes the local position by up to strength on each axis.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f,
            int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            // The snapping argument is ignored here, unlike DOTween, where snapping rounds the
            // shaken position to whole values.
            return VibrateTweener.Shake(target, () => target.localPosition, x => target.localPosition = x,
                new Vector3(strength, strength, strength), duration, vibrato, randomness, fadeOut);
        }

        /// <summary>Shakes the local rotation by up to strength degrees on each axis.</summary>
        public static Tweener DOShakeRotation(this Transform target, float duration, float strength = 90f,
            int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            return VibrateTweener.Shake(target, () => target.localEulerAngles,
                x => target.localRotation = Quaternion.Euler(x), new Vector3(strength, strength, strength), duration,
                vibrato, randomness, fadeOut);
        }
    }
}
