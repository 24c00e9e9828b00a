/*
 * Instantiates a popup as a child of this object and passes it the icon, color, text and clip; the
 * three-argument overload uses white.
 */
using UnityEngine;

namespace Talrafen.UI
{
    public class UIPopupContainer : MonoBehaviour
    {
        [SerializeField] private UIPopup _popupPrefab;

        void Awake()
        {
        }

        public void AddPopup(Sprite icon, string text, AudioClip clip)
        {
            AddPopup(icon, Color.white, text, clip);
        }

        public void AddPopup(Sprite icon, Color color, string text, AudioClip clip)
        {
            var newPopup = Instantiate(_popupPrefab, transform);
            newPopup.Setup(icon, color, text, clip);
        }
    }
}
