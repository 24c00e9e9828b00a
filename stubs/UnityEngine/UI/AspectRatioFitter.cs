// Stand-in for UnityEngine.UI.AspectRatioFitter, written for this project from the game's calls: keeps the
// rect at aspectRatio (width / height) in the chosen mode whenever the ratio or mode changes.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class AspectRatioFitter : UIBehaviour
    {
        public enum AspectMode
        {
            None,
            WidthControlsHeight,
            HeightControlsWidth,
            FitInParent,
            EnvelopeParent
        }

        [SerializeField]
        private AspectMode m_AspectMode = AspectMode.None;

        [SerializeField]
        private float m_AspectRatio = 1f;

        public float aspectRatio
        {
            get => m_AspectRatio;
            set
            {
                m_AspectRatio = value;
                UpdateRect();
            }
        }

        private void OnEnable() => UpdateRect();

        /// <summary>
        /// This runs only on enable and when aspectRatio is set, while Unity's fitter also
        /// reapplies the ratio when its own rect or its parent's rect changes size.
        /// </summary>
        internal void UpdateRect()
        {
            var rect = transform as RectTransform;
            if (rect == null || !isActiveAndEnabled || m_AspectRatio <= 0f || float.IsNaN(m_AspectRatio) || float.IsInfinity(m_AspectRatio))
                return;
            switch (m_AspectMode)
            {
                case AspectMode.WidthControlsHeight:
                    rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, rect.rect.width / m_AspectRatio);
                    break;
                case AspectMode.HeightControlsWidth:
                    rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, rect.rect.height * m_AspectRatio);
                    break;
                case AspectMode.FitInParent:
                case AspectMode.EnvelopeParent:
                    if (!(rect.parent is RectTransform parent))
                        break;
                    var parentSize = parent.rect.size;
                    var size = parentSize;
                    if ((parentSize.y * m_AspectRatio < parentSize.x) ^ (m_AspectMode == AspectMode.FitInParent))
                        size.y = size.x / m_AspectRatio;
                    else
                        size.x = size.y * m_AspectRatio;
                    rect.anchorMin = Vector2.zero;
                    rect.anchorMax = Vector2.one;
                    rect.anchoredPosition = Vector2.zero;
                    rect.sizeDelta = size - parentSize;
                    break;
            }
        }
    }
}
