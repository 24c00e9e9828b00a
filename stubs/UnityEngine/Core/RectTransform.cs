// Stand-in for UnityEngine.RectTransform, written for this project from the game's calls.
// UI is laid out in screen units: a root canvas at the origin makes world space equal screen space.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        private Vector2 AnchorReference
        {
            get
            {
                if (!(parent is RectTransform p))
                    return Vector2.zero;
                var r = p.rect;
                var min = new Vector2(r.x + r.width * anchorMin.x, r.y + r.height * anchorMin.y);
                var max = new Vector2(r.x + r.width * anchorMax.x, r.y + r.height * anchorMax.y);
                return new Vector2(Mathf.Lerp(min.x, max.x, pivot.x), Mathf.Lerp(min.y, max.y, pivot.y));
            }
        }

        public Vector2 anchoredPosition
        {
            get
            {
                var reference = AnchorReference;
                return new Vector2(localPosition.x - reference.x, localPosition.y - reference.y);
            }
            set
            {
                var reference = AnchorReference;
                localPosition = new Vector3(reference.x + value.x, reference.y + value.y, localPosition.z);
            }
        }

        public Rect rect
        {
            get
            {
                var size = sizeDelta;
                if (parent is RectTransform p)
                {
                    var parentSize = p.rect.size;
                    size += new Vector2(parentSize.x * (anchorMax.x - anchorMin.x), parentSize.y * (anchorMax.y - anchorMin.y));
                }
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }

        public Vector2 offsetMin
        {
            get => anchoredPosition - Vector2.Scale(sizeDelta, pivot);
            set
            {
                var offset = value - offsetMin;
                sizeDelta -= offset;
                anchoredPosition += Vector2.Scale(offset, Vector2.one - pivot);
            }
        }

        public Vector2 offsetMax
        {
            get => anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot);
            set
            {
                var offset = value - offsetMax;
                sizeDelta += offset;
                anchoredPosition += Vector2.Scale(offset, pivot);
            }
        }

        public void SetSizeWithCurrentAnchors(RectTransform.Axis axis, float size)
        {
            if (axis == Axis.Horizontal)
                sizeDelta = new Vector2(size, sizeDelta.y);
            else
                sizeDelta = new Vector2(sizeDelta.x, size);
        }

        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            var r = rect;
            fourCornersArray[0] = TransformPoint(new Vector3(r.xMin, r.yMin, 0f));
            fourCornersArray[1] = TransformPoint(new Vector3(r.xMin, r.yMax, 0f));
            fourCornersArray[2] = TransformPoint(new Vector3(r.xMax, r.yMax, 0f));
            fourCornersArray[3] = TransformPoint(new Vector3(r.xMax, r.yMin, 0f));
        }

        public enum Axis
        {
            Horizontal,
            Vertical
        }
    }
}
