/*
 * Checks a password against one resolved once in Awake. The password can be typed into the input
 * field or entered digit by digit through a Numpad. OnEnable subscribes to the numpad and focuses
 * the field a frame later, and OnDisable unsubscribes. SubmitPassword clears the field on every
 * attempt and raises PasswordCorrect or PasswordIncorrect, showing the error label only on
 * failure.
 */
using System;
using System.Collections;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Talrafen.UI
{
    public class PasswordInput : MonoBehaviour
    {
        [Tooltip("Used whenever no localization password was found.")]
        [SerializeField] private string _fallbackPassword;
        [SerializeField] private string _passwordKey;

        [Space]
        [Header("References")]
        [SerializeField] private TMP_InputField _inputField;
        [SerializeField] private Numpad _numpad;
        [SerializeField] private TMP_Text _errorMessage;

        private string _usedPassword;

        public event Action PasswordCorrect;
        public event Action PasswordIncorrect;

        void Awake()
        {
            // use password from localization, if possible, else the fallback password
            _usedPassword = new LocalizedString(_passwordKey);
            // The localized value is empty when the key has no entry, and that case switches to
            // the serialized fallback.
            if (string.IsNullOrEmpty(_usedPassword))
            {
                Debug.LogWarning("No localized password found. Using fallback password.");
                _usedPassword = _fallbackPassword;
            }

            ResetErrorMessage();
        }

        IEnumerator SelectInputFieldDelayed()
        {
            // Waits one frame before focusing the field, so selection happens after enabling has
            // finished.
            yield return 0;
            SelectInputField();
        }

        private void SelectInputField()
        {
            _inputField.Select();
            _inputField.ActivateInputField();
        }

        void OnEnable()
        {
            // Paired with the removal in OnDisable so that repeated enable cycles don't stack
            // handlers.
            _numpad.NumpadInput += OnNumpadInput;
            StartCoroutine(SelectInputFieldDelayed());
        }

        void OnDisable()
        {
            _numpad.NumpadInput -= OnNumpadInput;
        }

        private void OnNumpadInput(int number)
        {
            // Digits are appended as text: with "12" in the field, pressing 3 gives "123", and the
            // caret is then moved to position 3.
            _inputField.text += number.ToString();
            SelectInputField();
            // make sure caret position is not wrong after adding another number
            _inputField.caretPosition = _inputField.text.Length;
        }

        public void ResetErrorMessage()
        {
            _errorMessage.enabled = false;
        }

        public void ClearInput()
        {
            _inputField.text = "";
            SelectInputField();
        }

        public void SubmitPassword()
        {
            string inputtedPassword = _inputField.text;
            // Only the stored password is trimmed; the typed text is compared as is and
            // case-sensitively, so a trailing space fails.
            var isCorrect = _usedPassword.Trim().Equals(inputtedPassword);
            _inputField.text = "";

            if (isCorrect)
            {
                PasswordCorrect?.Invoke();
            }
            else
            {
                PasswordIncorrect?.Invoke();
                _errorMessage.enabled = true;
                SelectInputField();
            }
        }
    }
}
