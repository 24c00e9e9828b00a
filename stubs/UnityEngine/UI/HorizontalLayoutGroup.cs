// Stand-in for UnityEngine.UI.HorizontalLayoutGroup, written for this project from the game's calls: on a
// rebuild the children are set side by side and the group becomes as wide as they are, plus spacing and padding.
namespace UnityEngine.UI
{
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        internal override void SetLayout()
        {
            var children = rectChildren;
            var widths = new float[children.Count];
            float total = padding.horizontal;
            for (int i = 0; i < children.Count; i++)
            {
                widths[i] = m_ChildControlWidth ? GetChildSize(children[i], 0) : children[i].rect.width;
                total += widths[i] + (i > 0 ? spacing : 0f);
            }
            // The group's size first: children are anchored to its top-left corner.
            SetOwnSize(0, total);
            float x = padding.left;
            for (int i = 0; i < children.Count; i++)
            {
                var child = children[i];
                float height = m_ChildControlHeight ? GetChildSize(child, 1) : child.rect.height;
                SetChildAlongAxis(child, 0, x, widths[i]);
                SetChildAlongAxis(child, 1, padding.top, height);
                x += widths[i] + spacing;
            }
        }
    }
}
