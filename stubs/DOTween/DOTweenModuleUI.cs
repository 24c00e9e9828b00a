// Stand-in for DOTween (DG.Tweening, UI module), written for this project from the game's calls.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>DO… shortcuts on UI types.</summary>
    public static class DOTweenModuleUI
    {
        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration,
            bool snapping = false)
        {
            return new ValueTweener<float>(target, () => target.anchoredPosition.x, x =>
            {
                Vector2 p = target.anchoredPosition;
                target.anchoredPosition = new Vector2(x, p.y);
            }, endValue, duration, snapping ? Lerps.FloatSnapped : Lerps.Float);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration,
            bool snapping = false)
        {
            return new ValueTweener<float>(target, () => target.anchoredPosition.y, y =>
            {
                Vector2 p = target.anchoredPosition;
                target.anchoredPosition = new Vector2(p.x, y);
            }, endValue, duration, snapping ? Lerps.FloatSnapped : Lerps.Float);
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return new ValueTweener<Color>(target, () => target.color, c => target.color = c, endValue, duration,
                Lerps.Color);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return new ValueTweener<float>(target, () => target.alpha, a => target.alpha = a, endValue, duration,
                Lerps.Float);
        }
    }
}
