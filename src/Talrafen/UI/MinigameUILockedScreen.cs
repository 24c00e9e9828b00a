/*
 * Message panel that hides itself on Awake and, when shown, displays a given string such as a
 * locked minigame notice.
 */
using UnityEngine;
using TMPro;

namespace Talrafen.UI
{
    public class MinigameUILockedScreen : MonoBehaviour
    {
        [SerializeField] private TMP_Text textField;
        
        private void Awake()
        {
            Hide();
        }

        public void Show(string text)
        {
            textField.SetText(text);
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            this.gameObject.SetActive(false);
        }
    }
}
