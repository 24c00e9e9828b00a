// Stand-in for UnityEngine.UI.ScrollRect, written for this project from the game's calls: the normalized
// scroll position is worked out from the content's and the viewport's rects, and setting it moves the content.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour
    {
        [SerializeField]
        private RectTransform m_Content;

        [SerializeField]
        private RectTransform m_Viewport;

        [SerializeField]
        private bool m_Horizontal = true;

        [SerializeField]
        private bool m_Vertical = true;

        public RectTransform content
        {
            get => m_Content;
            set => m_Content = value;
        }

        public RectTransform viewport
        {
            get => m_Viewport;
            set => m_Viewport = value;
        }

        public bool horizontal
        {
            get => m_Horizontal;
            set => m_Horizontal = value;
        }

        public bool vertical
        {
            get => m_Vertical;
            set => m_Vertical = value;
        }

        private RectTransform ViewRect => m_Viewport != null ? m_Viewport : (RectTransform)transform;

        /// <summary>0 = the content's left edge at the viewport's left edge, 1 = right edges aligned.</summary>
        public float horizontalNormalizedPosition
        {
            get => GetNormalizedPosition(0);
            set => SetNormalizedPosition(value, 0);
        }

        /// <summary>0 = the content's bottom edge at the viewport's bottom edge, 1 = top edges aligned.</summary>
        public float verticalNormalizedPosition
        {
            get => GetNormalizedPosition(1);
            set => SetNormalizedPosition(value, 1);
        }

        public Vector2 normalizedPosition
        {
            get => new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition);
            set
            {
                SetNormalizedPosition(value.x, 0);
                SetNormalizedPosition(value.y, 1);
            }
        }

        // Min and max of a rect's world corners along an axis, in the viewport's local space.
        private void Bounds(RectTransform rect, int axis, out float min, out float max)
        {
            var corners = new Vector3[4];
            rect.GetWorldCorners(corners);
            min = float.MaxValue;
            max = float.MinValue;
            foreach (var corner in corners)
            {
                float value = ViewRect.InverseTransformPoint(corner)[axis];
                min = Mathf.Min(min, value);
                max = Mathf.Max(max, value);
            }
        }

        private float GetNormalizedPosition(int axis)
        {
            if (m_Content == null)
                return 0f;
            Bounds(ViewRect, axis, out float viewMin, out float viewMax);
            Bounds(m_Content, axis, out float contentMin, out float contentMax);
            float hidden = (contentMax - contentMin) - (viewMax - viewMin);
            if (hidden <= 0f)
                return viewMin > contentMin + 0.001f ? 1f : 0f;
            return (viewMin - contentMin) / hidden;
        }

        private void SetNormalizedPosition(float value, int axis)
        {
            if (m_Content == null)
                return;
            Bounds(ViewRect, axis, out float viewMin, out float viewMax);
            Bounds(m_Content, axis, out float contentMin, out float contentMax);
            float hidden = (contentMax - contentMin) - (viewMax - viewMin);
            float offset = viewMin - value * hidden - contentMin;
            if (Mathf.Abs(offset) < 0.001f)
                return;
            var local = m_Content.localPosition;
            local[axis] += offset;
            m_Content.localPosition = local;
        }
    }
}
