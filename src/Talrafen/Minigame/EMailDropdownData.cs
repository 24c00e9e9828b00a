/*
 * Holds a titled set of dropdown options as an editor-created asset, each option with its own
 * correct flag. Title and option texts are stored as localization keys, and every read wraps the
 * key in I2's LocalizedString, so the text is looked up when it is read.
 */
using I2.Loc;
using UnityEngine;

namespace Talrafen.Minigame
{
    [CreateAssetMenu(
            fileName = "EMailDropdownData",
            menuName =  "WWW/Minigames/EMail/EMailDropdownScriptableObject",
            order = 1
        )]
    public class EMailDropdownData : ScriptableObject
    {
        [Tooltip("Title - has to be localization key!")]
        [SerializeField]
        private string title = "";
        
        public string Title => new LocalizedString(this.title);

        [SerializeField]
        private Option[] options;
        
        public Option[] Options => options;
        
        [System.Serializable]
        public class Option
        {
            [Tooltip("Option - has to be localization key!")]
            [SerializeField]
            private string text;

            public bool correct;

            public string Text => new LocalizedString(this.text);
        }
    }
}
