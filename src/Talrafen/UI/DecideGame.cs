/*
 * Runs a true-or-false quiz in which the player drags a statement panel onto a correct zone or a
 * wrong zone. Init shuffles the episode's questions, keeps at most seven and shows the first. Each
 * drag release calls CheckQuestionAnswer, which scores the drop, plays a sound and starts feedback
 * that hides the panel. When the feedback shake ends, FeedbackDone either shows the next question
 * or destroys the game and reports the score as a percentage.
 */
using System;
using DG.Tweening;
using I2.Loc;
using TMPro;
using UnityEngine;
using Talrafen.Episodes;
using Talrafen.Navigation;
using Random = UnityEngine.Random;

namespace Talrafen.UI
{
    public class DecideGame : MonoBehaviour
    {
        [SerializeField] private DecideDragPanel dragPanel;
        
        [SerializeField] private TextMeshProUGUI counterText;
        [SerializeField] private TextMeshProUGUI mainText;
        
        [SerializeField] private RectTransform correctZone;
        [SerializeField] private RectTransform wrongZone;

        [SerializeField] private RectTransform correctZoneFeedbackCorrect;
        [SerializeField] private RectTransform correctZoneFeedbackWrong;
        
        [SerializeField] private RectTransform wrongZoneFeedbackCorrect;
        [SerializeField] private RectTransform wrongZoneFeedbackWrong;

        [SerializeField]private AudioClip wrongSound;
        [SerializeField]private AudioClip correctSound;

        private Action<int> _onComplete;
        
        private DecideDefinition.QuestionPair[] _questions;

        private int _current;

        private int _score;
        
        private void Awake()
        {
            // All four feedback markers start hidden; TriggerFeedback shows one of them per
            // answer.
            correctZoneFeedbackCorrect.gameObject.SetActive(false);
            correctZoneFeedbackWrong.gameObject.SetActive(false);
            wrongZoneFeedbackCorrect.gameObject.SetActive(false);
            wrongZoneFeedbackWrong.gameObject.SetActive(false);
        }

        public void Init(EpisodeDefinition definition, Action<int> onComplete)
        {
            _onComplete = onComplete;
            dragPanel.Init(CheckQuestionAnswer);
            
            DecideDefinition decide = definition.LoadDecideGame();
            
            // Shuffles decide.Questions in place, so the first seven taken below are a random
            // pick; with fewer than seven, all are used.
            Shuffle(decide.Questions);
            
            _questions = new DecideDefinition.QuestionPair[Math.Min(7, decide.Questions.Length)];
            
            Array.Copy( decide.Questions, 0, _questions,0, _questions.Length );
            
            ShowQuestion(0);
        }

        private static void Shuffle<T>(T[] array)
        {
            int n = array.Length;
            while (n > 1) 
            {
                // Fisher–Yates: k is drawn from 0 to n-1 before n drops, then the last unshuffled
                // slot swaps with k; for n=3, k is 0, 1 or 2 and slot 2 is filled.
                int k = Random.Range(0, n--);
                (array[n], array[k]) = (array[k], array[n]);
            }
        }

        /// <summary>
        /// Reused buffer for the four world corners, filled in turn for each rect.
        /// </summary>
        private Vector3[] _corners = new Vector3[4];
        private void CheckQuestionAnswer()
        {
            dragPanel.GetComponent<RectTransform>().GetWorldCorners(_corners);
            // Corner 0 is bottom-left and corner 2 is top-right, so the rect spans their
            // difference in world space.
            Rect dragPanelRect = new Rect(_corners[0].x, _corners[0].y, _corners[2].x - _corners[0].x, _corners[2].y - _corners[0].y);
            
            correctZone.GetWorldCorners(_corners);
            Rect correctRect = new Rect(_corners[0].x, _corners[0].y, _corners[2].x - _corners[0].x, _corners[2].y - _corners[0].y);
            
            wrongZone.GetWorldCorners(_corners);
            Rect wrongRect = new Rect(_corners[0].x, _corners[0].y, _corners[2].x - _corners[0].x, _corners[2].y - _corners[0].y);

            bool trueCorrect = _questions[_current].IsTrueCorrect;

            // The correct zone is checked first, so a drop touching both zones counts there; a
            // drop touching neither does nothing and the same question stays.
            if (dragPanelRect.Overlaps(correctRect))
            {
                if (trueCorrect)
                {
                    _score++;
                    SoundPlayer.PlayOneShot(correctSound);
                    TriggerFeedback(correctZoneFeedbackCorrect);
                }
                else
                {
                    SoundPlayer.PlayOneShot(wrongSound);
                    TriggerFeedback(correctZoneFeedbackWrong);
                }
            }
            else if (dragPanelRect.Overlaps(wrongRect))
            {
                if (trueCorrect)
                {
                    SoundPlayer.PlayOneShot(wrongSound);
                    TriggerFeedback(wrongZoneFeedbackWrong);
                }
                else
                {
                    _score++;
                    SoundPlayer.PlayOneShot(correctSound);
                    TriggerFeedback(wrongZoneFeedbackCorrect);
                }
            }
        }

        private void TriggerFeedback(RectTransform container)
        {
            container.gameObject.SetActive(true);
            
            // Only the 2 second shake calls FeedbackDone; the 1 second punch finishes earlier.
            container.DOShakeRotation(2f, 20, 10, 90, true).OnComplete(FeedbackDone);
            container.DOPunchScale(Vector3.one * 0.2f, 1f, 10, 1f);

            // The drag panel stays hidden until ShowQuestion reactivates it, so no second answer
            // can be given during feedback.
            dragPanel.gameObject.SetActive(false);
        }

        private void FeedbackDone()
        {
            correctZoneFeedbackCorrect.gameObject.SetActive(false);
            correctZoneFeedbackWrong.gameObject.SetActive(false);
            wrongZoneFeedbackCorrect.gameObject.SetActive(false);
            wrongZoneFeedbackWrong.gameObject.SetActive(false);

            if (_current + 1 >= _questions.Length)
            {
                Destroy(gameObject);
                // Integer percentage: 5 correct of 7 gives 500 / 7 = 71, so only a perfect run
                // gives 100.
                _onComplete(100 * _score / _questions.Length);
            }
            else
            {
                ShowQuestion(++_current);
            }
        }

        private void ShowQuestion(int index)
        {
            dragPanel.gameObject.SetActive(true);
            _current = index;

            counterText.text = $"{_current + 1}/{_questions.Length}";
            mainText.text = new LocalizedString(_questions[_current].Question);
        }
    }
}
