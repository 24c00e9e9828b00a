/*
 * Holds the content of the e-mail minigame as an editor-created asset: intro and outro texts, a
 * subject line, a sender line and the body lines. Each line is a text with selectable options. All
 * texts are stored as localization keys and turned into a LocalizedString on every read.
 */
using I2.Loc;
using UnityEngine;

namespace Talrafen.Minigame
{
    [CreateAssetMenu(
            fileName = "MinigameEMailData",
            menuName =  "WWW/Minigames/EMail/EMailData",
            order = 1
        )]
    public class MinigameEMailData : ScriptableObject
    {
        [Tooltip("Intro - has to be localization key!")]
        [SerializeField]
        private string intro;
        
        public string Intro => new LocalizedString(this.intro);

        [Tooltip("Outro - has to be localization key!")]
        [SerializeField]
        private string outro;
        
        public string Outro => new LocalizedString(this.outro);

        [SerializeField]
        private EMailLine subjectLine;
        
        public EMailLine SubjectLine => this.subjectLine;

        [SerializeField]
        private EMailLine senderLine;
        
        public EMailLine SenderLine => this.senderLine;

        [SerializeField]
        private EMailLine[] lines;
        
        public EMailLine[] Lines => this.lines;
        
        [System.Serializable]
        public class EMailLine
        {
            [Tooltip("Text - has to be localization key!")]
            [SerializeField]
            private string text = "";
            
            public string Text => new LocalizedString(this.text);

            [SerializeField] public Option[] options;
            public Option[] Options => this.options;
        }
        
        [System.Serializable]
        public class Option
        {
            [Tooltip("Option - has to be localization key!")]
            [SerializeField]
            private string text;

            /// <summary>
            /// Options are judged by position: EMailDropdown records the array index of every
            /// option with this flag set, so several options may be correct.
            /// </summary>
            public bool correct;
            
            public string Text => new LocalizedString(this.text);
        }
    }
}
