// Stand-in for UnityEngine.UI.ILayoutElement, written for this project from the game's calls: what a layout
// group asks a child for. A value below 0 means "not set".
namespace UnityEngine.UI
{
    public interface ILayoutElement
    {
        float minWidth { get; }

        float preferredWidth { get; }

        float minHeight { get; }

        float preferredHeight { get; }

        int layoutPriority { get; }
    }
}
