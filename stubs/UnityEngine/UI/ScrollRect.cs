// Stand-in for UnityEngine.UI.ScrollRect, written for this project from the game's calls: it holds the
// normalized scroll position; no scene here gives it content to move.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour
    {
        /// <summary>0 = the content's left edge at the viewport's left edge, 1 = right edges aligned.</summary>
        public float horizontalNormalizedPosition { get; set; }
    }
}
