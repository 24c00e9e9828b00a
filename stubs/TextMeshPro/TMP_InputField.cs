// Stand-in for TextMeshPro (TMPro), written for this project from the game's calls.
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>Editable text field. The host types by setting text.</summary>
    public class TMP_InputField : Selectable
    {
        [UnityEngine.SerializeField]
        protected string m_Text = "";

        private int _caretPosition;

        /// <summary>The entered text (never null).</summary>
        public string text
        {
            get { return m_Text; }
            set
            {
                m_Text = value ?? "";
                if (_caretPosition > m_Text.Length)
                    _caretPosition = m_Text.Length;
            }
        }

        /// <summary>Caret index, kept within 0..text.Length.</summary>
        public int caretPosition
        {
            get { return _caretPosition; }
            set
            {
                int length = (m_Text ?? "").Length;
                _caretPosition = value < 0 ? 0 : value > length ? length : value;
            }
        }

        /// <summary>True after ActivateInputField while active and interactable.</summary>
        public bool isFocused { get; private set; }

        /// <summary>Gives the field the keyboard focus (if it is active and interactable).</summary>
        public void ActivateInputField()
        {
            if (!enabled || !gameObject.activeInHierarchy || !interactable)
                return;
            isFocused = true;
        }
    }
}
