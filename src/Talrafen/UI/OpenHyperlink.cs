using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Talrafen.UI
{
    [RequireComponent(typeof(TextMeshProUGUI))]
    public class OpenHyperlink : MonoBehaviour, IPointerClickHandler
    {
        private TextMeshProUGUI _text;

        void Start()
        {
            _text = GetComponent<TextMeshProUGUI>();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            int linkIndex = TMP_TextUtilities.FindIntersectingLink(_text, UnityEngine.Input.mousePosition, null); // If you are not in a Canvas using Screen Overlay, put your camera instead of null
            if (linkIndex != -1) { // was a link clicked?
                TMP_LinkInfo linkInfo = _text.textInfo.linkInfo[linkIndex];
                Application.OpenURL(linkInfo.GetLinkID());
            }
        }
    }
}
