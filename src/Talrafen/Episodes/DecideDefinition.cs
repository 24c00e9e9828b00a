/*
 * Holds a true-or-false quiz as an asset: each entry pairs a question string with whether
 * answering true is correct.
 */
namespace Talrafen.Episodes
{
    using UnityEngine;

    [CreateAssetMenu(fileName = "Decide Definition", menuName = "WWW/Decide Definition")]
    public class DecideDefinition : ScriptableObject
    {
        [System.Serializable]
        public class QuestionPair
        {
            public string Question;
            /// <summary>
            /// False means answering false is the correct reply.
            /// </summary>
            public bool IsTrueCorrect;
        }

        [SerializeField] private QuestionPair[] questions;

        public QuestionPair[] Questions { get { return this.questions; } }
    }
}
