/*
 * Runs a multiple-choice arithmetic quiz. Start fixes how many rounds to play and shows the first
 * task, and each answer then arrives through a static Minigame1x1Choice event. CheckAndGoToNext
 * scores the answer, marks the round, advances the index and locks the choices while the pressed
 * button highlights. The highlight-finished event then loads the next task, or ends the game once
 * all rounds are done. Both handlers rely on currentQuestionIdx as their shared counter.
 */
using System;
using DG.Tweening;
using TMPro;
using Talrafen.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Talrafen.Minigame
{
    /// <summary>
    /// Example minigame that asks a math problem
    /// </summary>
    public class Minigame1x1 : MinigameCanvas
    {
        #region Constants
        
        public const string ID = "1x1";
        
        #endregion

        #region Inspector

        [SerializeField]
        private Minigame1x1Data questions;
        
        [Header("References")]
        [SerializeField]
        private ChoicePanelHandler choicePanelHandler;
        [SerializeField]
        private RoundsPanelHandler roundsPanelHandler;
        [SerializeField]
        private TMP_Text questionText;
        
        #endregion
        
        #region Private Fields

        //Helper variables
        private int numQuestions;
        private int numQuestionsRight;
        private int currentQuestionIdx;
        private int[] rndQuestionIds;

        #endregion
        
        #region Properties
        
        public override string MinigameID => ID;
        
        #endregion
        
        #region Unity
        
        protected override void Start()
        {   
            base.Start();
            
            // The round count is capped by the tasks available: 5 tasks with TasksToSolve 3 give 3
            // rounds, and 2 tasks give 2.
            numQuestions = Mathf.Min(questions.mathTasks.Length, questions.TasksToSolve);
            // Tasks are reached through this array, so round i shows mathTasks[rndQuestionIds[i]]
            // rather than mathTasks[i].
            rndQuestionIds = Utilities.RandomRangeArray(0, questions.mathTasks.Length);
            
            roundsPanelHandler.Initialize(numQuestions);
            
            //Show first question
            LoadQuestion(currentQuestionIdx);
        }
        
        /// <summary>
        /// Handlers are attached only while the component is enabled and removed in OnDisable, so
        /// the static events do not reach a disabled quiz.
        /// </summary>
        private void OnEnable()
        {
            Minigame1x1Choice.OnNumberChosen += CheckAndGoToNext;
            //Show next question, after evaluation has shown
            Minigame1x1Choice.OnHighlightingFinished += ButtonHighlightFinished;
        }
        
        private void OnDisable()
        {
            Minigame1x1Choice.OnNumberChosen -= CheckAndGoToNext;
            //Show next question, after evaluation has shown
            Minigame1x1Choice.OnHighlightingFinished -= ButtonHighlightFinished;
        }

        #endregion
        
        #region Minigame Logic
        
        public void CheckAndGoToNext(Minigame1x1Choice choice)
        {
            //Check
            bool correctAnswer = choice.Number == questions.mathTasks[rndQuestionIds[currentQuestionIdx]].rightAnswer;
            if (correctAnswer)
            {
                numQuestionsRight++;
                
                PlayCorrectSound();
            }
            else
            {
                PlayWrongSound();
            }
            
            //Set round icon
            roundsPanelHandler.SetIcon(currentQuestionIdx, correctAnswer);
            
            //Go to next
            currentQuestionIdx++;

            //Highlight pressed button and wait till its finished to go to next
            choice.HighlightButton(correctAnswer);
            // Choices stay locked while the highlight plays; the index has already advanced, so
            // ButtonHighlightFinished loads the next task.
            choicePanelHandler.SetInteractability(false);
        }
        
        //Wait to go to next question, after the button highlighting was finished
        private void ButtonHighlightFinished() {
            LoadQuestion(currentQuestionIdx);
        }
        
        /// <summary>
        /// Loads a question and stores it in currentQuestion
        /// </summary>
        /// <param name="questionIndex"></param>
        private void LoadQuestion(int questionIndex)
        {
            // Reaching numQuestions ends the quiz here; with zero rounds this happens in Start,
            // before any task is shown.
            if (currentQuestionIdx >= numQuestions)
            {
                EndGame();
                return;
            }
            
            Minigame1x1Data.MathTask mathTask = questions.mathTasks[rndQuestionIds[currentQuestionIdx]];

            choicePanelHandler.SetChoices(mathTask.choices);

            //Set question text
            string text = questions.QuestionPhrase.Replace("{mathproblem}", mathTask.mathProblem);
            questionText.SetText(text);
            
            roundsPanelHandler.SetActiveQuestion(currentQuestionIdx);
        }
        
        /// <summary>
        /// The score is the share of right answers as a percentage: 2 right out of 3 gives 66.67,
        /// which rounds to 67.
        /// </summary>
        private void EndGame()
        {
            //Calculate Score
            int score = Mathf.RoundToInt(((float)numQuestionsRight / numQuestions) * 100f);
            
            //End this!
            CloseWithScore(score);
        }
        
        #endregion
    }
}
