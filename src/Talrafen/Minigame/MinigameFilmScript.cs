/*
 * Runs a cloze minigame: Start sets the title and initialises the cloze manager from ClozeData.
 * Submit scores 100 for a right answer or 0, then closes with that score two seconds later.
 */
using System.Collections;

using TMPro;

using UnityEngine;
using UnityEngine.UI;

namespace Talrafen.Minigame
{
    
    public class MinigameFilmScript : MinigameCanvas
    {
        public const string ID = "filmscript";

        [SerializeField] private QuestionManagerCloze _cloze;
        [SerializeField] private TextMeshProUGUI _title;

        [SerializeField] private ClozeData _question;

        public override string MinigameID => ID;
        
        private void Awake()
        {
        }
        
        protected override void Start()
        {
            base.Start();
            _title.text = _question.Title;
            _cloze.Init(_question);
        }
        
        public void Submit()
        {
            // CheckAnswer runs at once, so the gap colours it sets are visible during the wait.
            StartCoroutine(SubmitWithDelay(_cloze.CheckAnswer() ? 100 : 0));
        }
        
        private IEnumerator SubmitWithDelay(int score)
        {
            yield return new WaitForSeconds(2f);
            CloseWithScore(score);
        }
    }
}
