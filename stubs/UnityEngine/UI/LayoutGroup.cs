// Stand-in for UnityEngine.UI.LayoutGroup, written for this project from the game's calls. Groups lay out
// their children when LayoutRebuilder.ForceRebuildLayoutImmediate reaches them; children are placed from the
// top-left corner inside the padding, as Unity does for driven children.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour
    {
        [SerializeField]
        protected RectOffset m_Padding = new RectOffset();

        public RectOffset padding
        {
            get => m_Padding;
            set => m_Padding = value ?? new RectOffset();
        }

        protected RectTransform rectTransform => transform as RectTransform;

        /// <summary>The active children that take part in the layout (not ignoreLayout), in order.</summary>
        protected List<RectTransform> rectChildren
        {
            get
            {
                var children = new List<RectTransform>();
                if (rectTransform == null)
                    return children;
                foreach (Transform child in rectTransform)
                {
                    if (!(child is RectTransform rect) || !child.gameObject.activeInHierarchy)
                        continue;
                    bool ignore = false;
                    foreach (var element in child.GetComponents<LayoutElement>())
                        if (element.enabled && element.ignoreLayout)
                            ignore = true;
                    if (!ignore)
                        children.Add(rect);
                }
                return children;
            }
        }

        /// <summary>Lays the children out (and, for a horizontal group, sizes the group).</summary>
        internal abstract void SetLayout();

        /// <summary>
        /// A child's size along an axis (0 = width, 1 = height): the largest min/preferred size its enabled
        /// layout elements give (highest layoutPriority wins), else its rect size.
        /// </summary>
        internal static float GetChildSize(RectTransform child, int axis)
        {
            int priority = int.MinValue;
            float size = -1f;
            foreach (var element in child.GetComponents<ILayoutElement>())
            {
                if (element is Behaviour behaviour && !behaviour.enabled)
                    continue;
                if (element is LayoutElement layoutElement && layoutElement.ignoreLayout)
                    continue;
                float min = axis == 0 ? element.minWidth : element.minHeight;
                float preferred = axis == 0 ? element.preferredWidth : element.preferredHeight;
                float value = Mathf.Max(min, preferred);
                if (value < 0f)
                    continue;
                if (element.layoutPriority > priority)
                {
                    priority = element.layoutPriority;
                    size = value;
                }
                else if (element.layoutPriority == priority)
                {
                    size = Mathf.Max(size, value);
                }
            }
            if (size >= 0f)
                return size;
            return axis == 0 ? child.rect.width : child.rect.height;
        }

        /// <summary>Places a child with its top-left corner at pos (from the group's top-left corner), sized
        /// size along the axis; anchors go to the top-left, as Unity's driven children get.</summary>
        protected void SetChildAlongAxis(RectTransform child, int axis, float pos, float size)
        {
            child.anchorMin = new Vector2(0f, 1f);
            child.anchorMax = new Vector2(0f, 1f);
            var sizeDelta = child.sizeDelta;
            sizeDelta[axis] = size;
            child.sizeDelta = sizeDelta;
            var anchored = child.anchoredPosition;
            anchored[axis] = axis == 0 ? pos + size * child.pivot.x : -pos - size * (1f - child.pivot.y);
            child.anchoredPosition = anchored;
        }

        /// <summary>Sets the group's own size along an axis, keeping its anchors.</summary>
        protected void SetOwnSize(int axis, float size)
        {
            var rect = rectTransform;
            float parentSize = 0f;
            if (rect.parent is RectTransform parent)
                parentSize = parent.rect.size[axis] * (rect.anchorMax[axis] - rect.anchorMin[axis]);
            var sizeDelta = rect.sizeDelta;
            sizeDelta[axis] = size - parentSize;
            rect.sizeDelta = sizeDelta;
        }
    }
}
