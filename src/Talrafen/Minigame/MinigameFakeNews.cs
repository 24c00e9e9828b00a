/*
 * Holds the data and UI parts of a true-or-false fake-news exercise. MinigameFakeNewsData stores
 * localization keys for a question and its explanation, plus the right answer.
 * MinigameFakeNewsTextDialog shows a text and, when its button is pressed, raises PressedButton,
 * hides itself and runs the callback given to ShowDialog. FakeImageHotspot is a clickable image
 * area that toggles a hint box and reports each click.
 */
using System;

using DG.Tweening;

using TMPro;

using I2.Loc;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using Talrafen.Navigation;


namespace Talrafen.Minigame
{
    [CreateAssetMenu(fileName = "MinigameFakeNewsData", menuName = "WWW/Minigames/FakeNewsChat/FakeNewsData")]
    public class MinigameFakeNewsData : ScriptableObject
    {
        [Tooltip("Question - has to be localization key!")]
        [SerializeField] private string question = "";
        [Tooltip("Description - has to be localization key!")]
        [SerializeField] private string explanation = "";
        [Tooltip("Is the correct answer true or false?")]
        [SerializeField] private bool correctAnswer;
        public string Question => new LocalizedString(question);
        public string Explanation => new LocalizedString(explanation);
        public bool CorrectAnswer => correctAnswer;
    }

    public class MinigameFakeNewsTextDialog : MonoBehaviour
    {
        [SerializeField] private TMP_Text textField;

        /// <summary>
        /// Starts as an empty action, so invoking it without subscribers does not throw.
        /// </summary>
        public Action PressedButton = () => { };

        private Action _onCloseDialog;
        public void ShowDialog(string text, Action closeCallback)
        {
            textField.SetText(text);
            gameObject.SetActive(true);

            _onCloseDialog = closeCallback;
        }

        public void OnPressedButton()
        {
            PressedButton();

            gameObject.SetActive(false);
            // _onCloseDialog is set only by ShowDialog, so the button should be pressed only on a
            // dialog opened that way.
            _onCloseDialog();
        }
    }

    public class FakeImageHotspot : MonoBehaviour, IPointerDownHandler
    {
        [SerializeField] private GameObject _hintBox;
        
        [SerializeField] private Color _unclickedColor;

        /// <summary>
        /// Starts as an empty action; listeners receive the clicked hotspot itself.
        /// </summary>
        public Action<FakeImageHotspot> HotspotClicked = (FakeImageHotspot a) => { };
        
        private FakeNewsHotspotPulse _pulse;
        
        private bool _hintShown = false;
        
        private Image _imageComponent;

        private void Awake()
        {
            _pulse = gameObject.GetComponent<FakeNewsHotspotPulse>();
            _imageComponent = gameObject.GetComponent<Image>();

            HideHint();
            
            // The unclicked colour lasts until the first press, which switches the image to white
            // for good.
            _imageComponent.color = _unclickedColor;
        }

        public void ShowHint()
        {
            _hintBox.SetActive(true);
            _hintShown = true;
            // HideHint does not turn the pulse back on, so it stops once a hint has been shown.
            _pulse.enabled = false;
        }

        public void HideHint()
        {
            _hintBox.SetActive(false);
            _hintShown = false;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // Listeners run before the colour change and the toggle, so they see the hint in its
            // old state.
            HotspotClicked.Invoke(this);
            
            _imageComponent.color = Color.white;
            
            if (_hintShown)
            {
                HideHint();
            }
            else
            {
                ShowHint();
            }
        }

        public void Highlight()
        {
            ShowHint();
            // Shows the hint and punches the scale by 0.1 per axis over one second, with vibrato 1
            // and elasticity 0.1.
            transform.DOPunchScale(new Vector3(0.1f, 0.1f, 0.1f), 1, 1, 0.1f);
        }
    }
}
