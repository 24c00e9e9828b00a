/*
 * Runs a cloze minigame. Start shows the question title and hands the ClozeData to the cloze
 * manager. Submit hides the submit button and records 100 for a fully right answer or 0 otherwise.
 * One second later a continue button appears, and Continue closes the minigame with that score.
 */
using System.Collections;

using TMPro;

using UnityEngine;
using UnityEngine.UI;

namespace Talrafen.Minigame
{
    
    public class MinigameBuraksArticle : MinigameCanvas
    {
        public const string ID = "buraksarticle";

        [SerializeField] private QuestionManagerClozeTelsavan _cloze;
        [SerializeField] private TextMeshProUGUI _title;

        [SerializeField] private ClozeData _question;
        
        [SerializeField]
        private Button submitButton;
        [SerializeField]
        private Button continueButton;
        
        private int _gameScore = 0;
        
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
            //remove submit button
            submitButton.gameObject.SetActive(false);
            
            // Scoring is all or nothing, and it happens at once, so the gap colours set by
            // CheckAnswer show during the wait.
            _gameScore = _cloze.CheckAnswer() ? 100 : 0;

            StartCoroutine(SubmitWithDelay());
        }

        public void Continue()
        {
            // Uses the score stored by Submit; it stays 0 if Submit has not run.
            CloseWithScore(_gameScore);
        }
        
        private IEnumerator SubmitWithDelay()
        {
            yield return new WaitForSeconds(1f);
            continueButton.gameObject.SetActive(true);
        }
    }
}
