// Stand-in for TextMeshPro (TMPro), written for this project from the game's calls.
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>Base of the TextMeshPro text components: holds the rich text and its parsed link info.</summary>
    public abstract class TMP_Text : MaskableGraphic
    {
        [UnityEngine.SerializeField]
        protected string m_text = "";

        private TMP_TextInfo _textInfo;
        private string _parsedFor;

        /// <summary>The text, rich-text tags included.</summary>
        public virtual string text
        {
            get { return m_text; }
            set { m_text = value; }
        }

        /// <summary>Sets the text.</summary>
        public void SetText(string sourceText)
        {
            text = sourceText;
        }

        /// <summary>Characters and links of the current text (parsed when the text has changed).</summary>
        public TMP_TextInfo textInfo
        {
            get
            {
                string current = m_text ?? "";
                if (_textInfo == null || _parsedFor != current)
                {
                    _textInfo = TMP_TextInfo.Parse(this, current);
                    _parsedFor = current;
                }
                return _textInfo;
            }
        }
    }
}
