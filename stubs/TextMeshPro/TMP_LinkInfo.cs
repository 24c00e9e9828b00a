// Stand-in for TextMeshPro (TMPro), written for this project from the game's calls.
namespace TMPro
{
    /// <summary>One &lt;link="id"&gt;…&lt;/link&gt; of a text. Character indices count visible characters.</summary>
    public struct TMP_LinkInfo
    {
        public TMP_Text textComponent;
        public int linkTextfirstCharacterIndex;
        public int linkTextLength;

        private string _linkId;

        internal TMP_LinkInfo(TMP_Text textComponent, string linkId, string linkText, int firstCharacterIndex)
        {
            this.textComponent = textComponent;
            _linkId = linkId;
            linkTextfirstCharacterIndex = firstCharacterIndex;
            linkTextLength = linkText.Length;
        }

        /// <summary>The id given in the link tag.</summary>
        public string GetLinkID()
        {
            return _linkId ?? "";
        }
    }
}
