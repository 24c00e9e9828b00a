/*
 * Toggles a collapsible content object, hidden from Awake on, and rotates the button image over
 * 0.2 seconds: to 0 degrees when the content opens and to 45 degrees when it closes.
 */
using DG.Tweening;
using UnityEngine;

namespace Talrafen.UI
{
    public class ExpandPanel : MonoBehaviour
    {
        [SerializeField] private GameObject content;
        [SerializeField]private RectTransform buttonImage;
            
        private void Awake()
        {
            content.SetActive(false);
        }

        public void ToggleContent()
        {
            bool visible = !content.activeSelf;

            content.SetActive(visible);
            
            if(visible)
                buttonImage.DOLocalRotate(Vector3.zero, 0.2f);
            else
                buttonImage.DOLocalRotate(new Vector3(0f,0f,45f), 0.2f);
        }
    }
}
