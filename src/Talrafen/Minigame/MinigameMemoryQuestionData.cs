/*
 * Stores one quiz question as localization keys: the question, one correct answer and an array of
 * wrong answers. Each property resolves its keys through an I2 LocalizedString on every read
 * rather than caching text.
 */
using System;
using UnityEngine;

namespace Talrafen.Minigame
{
    /// <summary>
    ///   Question data - one dataset
    /// </summary>
    [CreateAssetMenu(fileName = "MemoryQuestionData", menuName = "WWW/Minigames/Memory/QuestionData", order = 1)]
    public class MinigameMemoryQuestionData : ScriptableObject
    {
        [SerializeField]
        private string question = "";
        [SerializeField]
        private string correctAnswer = "";
        [SerializeField]
        private string[] wrongAnswers;

        public string Question => new I2.Loc.LocalizedString(question);

        public string CorrectAnswer => new I2.Loc.LocalizedString(correctAnswer);

        public string[] WrongAnswers =>
            Array.ConvertAll(wrongAnswers, x => new I2.Loc.LocalizedString(x).ToString());
    }
}
