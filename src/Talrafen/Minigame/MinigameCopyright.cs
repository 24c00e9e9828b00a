using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;
using DG.Tweening;

namespace Talrafen.Minigame
{
    public class MinigameCopyright : MinigameCanvas
    {
        #region Constants
        
        public const string ID = "copyright";
        
        #endregion

        #region Inspector

        [SerializeField]
        private MinigameCopyrightData copyrightData;
        
        [SerializeField]
        private int rounds;
        
        [Header("References")]
        [SerializeField]
        private GameObject reactionDialog;
        [SerializeField]
        private TMP_Text reactionText;
        [SerializeField]
        private RoundsPanelHandler roundsPanelHandler;
        
        [SerializeField]
        private Image photo; //Photo displayed which the player has to evaluate
        [SerializeField]
        private TMP_Text photoTitle;
        [SerializeField]
        private TMP_Text photoDescription;

        [SerializeField]
        private UploadButton btnUpload;
        [SerializeField]
        private UploadButton btnDontUpload;

        [SerializeField]
        public UnityEvent<float> ProgressUpdated;
        
        [SerializeField]
        private Color rightAnswer = Color.green;
        [SerializeField]
        private Color wrongAnswer = Color.red;

        #endregion

        #region Private Fields

        private MinigameCopyrightData.Case currentCase; //Current case in consideration
        private int currentCaseIdx;//Current index of that case
        private int numCases;//How many cases should be asked

        /// <summary>
        /// Set on submission and cleared only when the reaction dialog appears, so clicks during
        /// the 1.5 second wait are ignored.
        /// </summary>
        private bool evaluating; //Was submitted already?

        //Variables to keep track of which rounds are already answered
        private bool[] correctAnsweredCases;

        #endregion
        
        #region Properties
        
        public override string MinigameID => ID;
        
        #endregion
        
        #region Unity

        /// <summary>
        /// Rounds of zero or below play every case. For example, with 3 cases, rounds 5 plays 3 and
        /// rounds 2 plays 2.
        /// </summary>
        private void Awake()
        {
            //Shuffling and limiting cases
            numCases = (this.rounds <= 0) ? copyrightData.cases.Length : Mathf.Min(this.rounds, copyrightData.cases.Length);
            
            // Reorders the data asset's array in place, so the first numCases entries after the
            // shuffle are the cases played.
            Shuffle(copyrightData.cases);//Shuffle cases
            
            currentCaseIdx = 0;//Always start with first case

            roundsPanelHandler.Initialize(numCases);
            
            // One flag per played case; a case leaves the rotation only once its flag is true.
            correctAnsweredCases = new bool[(numCases)];
            
            //Prepare Minigame
            LoadCurrentCase();
        }
        
        private static void Shuffle<T>(T[] array)
        {
            int n = array.Count();
            while (n > 1) 
            {
                // n-- yields the old n, so the upper bound equals the decremented n and k always
                // falls below it; the slot at n is therefore swapped with an earlier slot.
                int k = UnityEngine.Random.Range(0, n-- - 1);
                T temp = array[n];
                array[n] = array[k];
                array[k] = temp;
            }
        }

        #endregion

        /// <summary>
        /// Resets both buttons first, clearing the tint left by the previous evaluation.
        /// </summary>
        private void LoadCurrentCase()
        {
            //Clear old color
            btnUpload.ResetColor();
            btnDontUpload.ResetColor();
            //Get the current case
            if (currentCaseIdx >= 0 && currentCaseIdx < numCases)
            {
                //Set model
                currentCase = copyrightData.cases[currentCaseIdx];

                //Update model
                photo.sprite = this.currentCase.photo;
                photoTitle.SetText(this.currentCase.Title);
                photoDescription.SetText(this.currentCase.Description);

                roundsPanelHandler.SetActiveQuestion(currentCaseIdx);
            }
            else
            {
                Debug.LogError("Can't load case, index out of Range");
            }
        }

        //Evaluates the player's upload decision
        public void EvaluateAnswer(bool wantToUpload)
        {
            //Was submitted already?
            if (evaluating){ return; }

            evaluating = true;

            //Check if UploadAllowed is the same as the player chose
            //Player perspective (allowed and choice is upload) or reverse (not allowed and didnt want to upload)
            bool isCorrect = wantToUpload && this.currentCase.isUploadAllowed || !wantToUpload && !this.currentCase.isUploadAllowed;
            
            // The isCorrect expression above reduces to wantToUpload == isUploadAllowed, because
            // && binds tighter than ||.
            roundsPanelHandler.SetIcon(currentCaseIdx, isCorrect);
            
            Color color = isCorrect ? this.rightAnswer : this.wrongAnswer;

            // Only the pressed button takes the result color; the other keeps its reset color.
            if(wantToUpload)
                this.btnUpload.SetColor(color);
            else
                this.btnDontUpload.SetColor(color);

            if(isCorrect)
            {
                this.PlayCorrectSound();
                
                //Show reaction of right/wrong answer
                reactionText.SetText(this.currentCase.Answer);
                correctAnsweredCases[currentCaseIdx] = true;
            } else {
                this.PlayWrongSound();
                
                reactionText.SetText(this.copyrightData.WrongAnswerReaction);
                // A wrong case stays false and comes back later; a case already true is never
                // loaded again, so this line never undoes an earlier right answer.
                correctAnsweredCases[currentCaseIdx] = false;
            }

            UpdateProgress();
            
            StartCoroutine(SubmitWithDelay());
        }

        private IEnumerator SubmitWithDelay()
        {
            yield return new WaitForSeconds(1.5f);
            reactionDialog.SetActive(true);
            
            evaluating = false;
        }

        private void UpdateProgress() {
            // Progress counts right answers, not attempts: 2 of 4 cases right gives 0.5, however
            // many wrong tries came first.
            float progress = (float)correctAnsweredCases.Count(b => b) / numCases;
            
            ProgressUpdated?.Invoke(progress);
        }

        public void ReactionConfirmed()
        {
            reactionDialog.SetActive(false);

            //Check if we have all answers right
            if(this.HasAllAnswersRight())
            {
                // This is the only place the game closes, so it always ends with full score.
                CloseWithScore(100);
                return;
            }

            // Steps forward with wrap-around to the next case not yet right. The loop ends because
            // HasAllAnswersRight returned false, so at least one flag is still false. For example,
            // with flags [true, false, true] and index 2, the index goes to 0 and then stops at 1.
            do
            {
                this.currentCaseIdx = (this.currentCaseIdx + 1) % numCases;
            }
            while (correctAnsweredCases[currentCaseIdx]);

            LoadCurrentCase();
        }

        private bool HasAllAnswersRight()
        {
            for (int i = 0; i < this.correctAnsweredCases.Length; i++)
            {
                if(!this.correctAnsweredCases[i])
                    return false;
            }
            return true;
        }
    }
}
