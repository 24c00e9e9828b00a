/*
 * Setup fills the question and both button labels and keeps the two answer actions. Each button is
 * wired once in Awake and passes its action to Answer, which removes the prompt and then runs that
 * action.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Talrafen.UI
{
    /// <summary>
    /// Yes/no question. Either answer calls back and removes the prompt.
    /// </summary>
    public class UIPrompt : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI _text;
        [SerializeField] private TextMeshProUGUI _yesText;
        [SerializeField] private TextMeshProUGUI _noText;
        [SerializeField] private Button _yesButton;
        [SerializeField] private Button _noButton;

        private Action _onYes;
        private Action _onNo;

        private void Awake()
        {
            _yesButton.onClick.AddListener(OnYes);
            _noButton.onClick.AddListener(OnNo);
        }

        public void Setup(string text, string yes, string no, Action onYes, Action onNo = null)
        {
            _text.text = text;
            _yesText.text = yes;
            _noText.text = no;
            _onYes = onYes;
            _onNo = onNo;
        }

        private void OnYes()
        {
            Answer(_onYes);
        }

        private void OnNo()
        {
            Answer(_onNo);
        }

        private void Answer(Action callback)
        {
            // Unity destroys the object only after the current frame's update, so the callback
            // still runs normally after this line; a null action, such as an omitted onNo, only
            // closes the prompt.
            Destroy(gameObject);
            callback?.Invoke();
        }
    }
}
