/*
 * Runs a drag-to-judge image quiz. Image prefabs are spawned one at a time in list order, and
 * _currentProgress both indexes the list and drives the progress bar. Each image first shows a
 * question dialog. Then the player drags it onto the correct or wrong zone, and release is checked
 * by rectangle overlap. A right call advances progress, flies the image out and shows its
 * explanation, after which the next image spawns or the game is won. A wrong call resets the
 * image, shows the wrong-decision text and, once that dialog closes, highlights a hotspot and
 * allows dragging again.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using I2.Loc;
using UnityEngine;

namespace Talrafen.UI
{
    public class MinigameFakeNews : Minigame.MinigameCanvas
    {
        public const string ID = "fakenewschat";
        public override string MinigameID => ID;

        #region Inspector Maps
            [SerializeField]
            private LinearProgressBar _progressBar;

            [SerializeField]
            private GameObject _arrowsContainer;

            [SerializeField]
            private RectTransform _correctZone;

            [SerializeField]
            private RectTransform _wrongZone;
            
            [SerializeField]
            private string _wrongDecisionText;
            /// <summary>
            /// A fresh localized string is built from the serialized term on each access.
            /// </summary>
            private string WrongDecisionText => new LocalizedString(_wrongDecisionText);

            [SerializeField]
            private RectTransform correctZoneFeedbackCorrect;
            
            [SerializeField]
            private RectTransform correctZoneFeedbackWrong;
            
            [SerializeField]
            private RectTransform wrongZoneFeedbackCorrect;
            
            [SerializeField]
            private RectTransform wrongZoneFeedbackWrong;

            [SerializeField]
            private Minigame.MinigameFakeNewsTextDialog _questionDialog;

            [SerializeField]
            private Minigame.MinigameFakeNewsTextDialog _explanationDialog;
                
            [SerializeField]
            private List<GameObject> _fakeImagesPrefabs;
        #endregion

        private int _currentProgress;
        private Transform _fakeImagesContainer;
        /// <summary>
        /// Reused buffer for GetWorldCorners, overwritten for each rectangle.
        /// </summary>
        private Vector3[] _corners = new Vector3[4];
        private MinigameFakeImage _currentFakeImage;
        private GameObject _currentFakeImageInstance;
        private FakeNewsDragPanel _currentDragPanel;
        
        private void Awake()
        {
            // Found by hierarchy path, so the container must exist under that exact path when this
            // component wakes.
            var fakeContainer = GameObject.Find("ContainerGame/Panel/Game Area/FakeImagesContainer");
            _fakeImagesContainer = fakeContainer.transform;
            
            _progressBar.UpdateProgress((uint)_currentProgress, (uint)_fakeImagesPrefabs.Count);
            // Spawning the first image requires at least one prefab in the list.
            SpawnNextFakeImage();
            
            correctZoneFeedbackCorrect.gameObject.SetActive(false);
            correctZoneFeedbackWrong.gameObject.SetActive(false);
            wrongZoneFeedbackCorrect.gameObject.SetActive(false);
            wrongZoneFeedbackWrong.gameObject.SetActive(false);
        }
        
        private void SpawnNextFakeImage()
        {
            // Only called while _currentProgress is below the prefab count, which
            // OnExplanationDialogClose checks.
            var currentFakeImagePrefab = _fakeImagesPrefabs[_currentProgress];
            _currentFakeImageInstance = Instantiate(currentFakeImagePrefab, _fakeImagesContainer);
            _currentFakeImage = _currentFakeImageInstance.GetComponent<MinigameFakeImage>();
            var dragPanel = _currentFakeImageInstance.GetComponent<FakeNewsDragPanel>();
            // Only images that have a drag panel are wired to the drag callbacks.
            if (dragPanel)
            {
                dragPanel.Init(OnDragStart, CheckQuestionAnswer);
                _currentDragPanel = dragPanel;
            }

            // The arrows stay hidden until the question dialog closes.
            _arrowsContainer.SetActive(false);
            
            _questionDialog.ShowDialog(_currentFakeImage.Question, OnQuestionDialogClose);
        }
        
        private void OnDragStart()
        {
            // Hotspots are disabled while an image is being dragged.
            _currentFakeImage.DisableHotspots();
        }

        private void IncreaseProgress()
        {
                _currentProgress++;
            _progressBar.UpdateProgress((uint)_currentProgress, (uint)_fakeImagesPrefabs.Count);
        }

        private void CheckQuestionAnswer()
        {
            Rect dragPanleRect;
            Rect correctZoneRect;
            Rect wrongZoneRect;
            
            // Corner 0 is bottom-left and corner 2 is top-right in world space, so x, y, width and
            // height follow from them.
            _currentDragPanel
                .GetComponent<RectTransform>()
                .GetWorldCorners(_corners);
            dragPanleRect = new Rect(_corners[0].x,
                _corners[0].y,
                _corners[2].x - _corners[0].x,
                _corners[2].y - _corners[0].y);
            
            _correctZone.GetWorldCorners(_corners);
            correctZoneRect = new Rect(_corners[0].x,
                _corners[0].y,
                _corners[2].x - _corners[0].x,
                _corners[2].y - _corners[0].y);
            
            _wrongZone.GetWorldCorners(_corners);
            wrongZoneRect = new Rect(_corners[0].x,
                _corners[0].y,
                _corners[2].x - _corners[0].x,
                _corners[2].y - _corners[0].y);
            
            // The correct zone is tested first, so a panel overlapping both zones counts as
            // dropped on the correct zone.
            if (dragPanleRect.Overlaps(correctZoneRect))
            {
                if (_currentFakeImage.IsTruth)
                {
                    PlayerChoseCorrect();
                    _currentDragPanel.FlyOutRight();
                    TriggerFeedback(correctZoneFeedbackCorrect);
                }
                else
                {
                    PlayerChoseWrong();
                    TriggerFeedback(correctZoneFeedbackWrong);
                }
            }
            else if (dragPanleRect.Overlaps(wrongZoneRect))
            {
                if (!_currentFakeImage.IsTruth)
                {
                    PlayerChoseCorrect();
                    _currentDragPanel.FlyOutLeft();
                    TriggerFeedback(wrongZoneFeedbackCorrect);
                }
                else
                {
                    PlayerChoseWrong();
                    TriggerFeedback(wrongZoneFeedbackWrong);
                }
            }
            else
            {
                // Dropped on neither zone: the panel goes back to its start and can be tried
                // again.
                _currentFakeImage.EnableHotspots();
                _currentDragPanel.ResetPosition();
            }
        }
        
        private void PlayerChoseCorrect()
        {
            Debug.Log("Chose Correct");
            IncreaseProgress();
            PlayCorrectSound();
            
            _arrowsContainer.SetActive(false);
            // Waits one second so the fly-out and feedback play before the explanation appears.
            StartCoroutine(ShowExplanationDialogAfterWait());
        }

        private IEnumerator ShowWrongDialogFeedbackAfterWait()
        {
            yield return new WaitForSeconds(1);
            _explanationDialog.ShowDialog(WrongDecisionText, OnWrongDialogClose);
        }
        
        private IEnumerator ShowExplanationDialogAfterWait()
        {
            yield return new WaitForSeconds(1);
            _explanationDialog.ShowDialog(_currentFakeImage.Explanation, OnExplanationDialogClose);
        }

        private void PlayerChoseWrong()
        {
            Debug.Log("Chose Wrong");
            
            PlayWrongSound();
            // Dragging stays off until the wrong-decision dialog closes and OnWrongDialogClose
            // turns it back on.
            _currentDragPanel.DisableDrag();
            StartCoroutine(ShowWrongDialogFeedbackAfterWait());
            _currentDragPanel.ResetPosition();
        }

        public void OnQuestionDialogClose()
        {
            _currentFakeImage.EnableHotspots();
            _arrowsContainer.SetActive(true);
        }

        public void OnWrongDialogClose()
        {
            _currentFakeImage.EnableHotspots();
            _currentFakeImage.HighlightHotspot();
            _currentDragPanel.EnableDrag();
        }
        
        public void OnExplanationDialogClose()
        {
            // E.g. with 3 prefabs, the third correct answer makes progress 3, which equals the
            // count, so the game is won with a score of 100.
            if (_currentProgress == _fakeImagesPrefabs.Count)
            {
                Win();
                return;
            }
            SpawnNextFakeImage();
        }

        public void Win()
        {
            CloseWithScore(100);
        }

        public void Lose()
        {
            CloseWithScore(0);
        }
        
        private void TriggerFeedback(RectTransform container)
        {
            container.gameObject.SetActive(true);
            // The shake runs for 2 seconds and its completion hides the feedback; the punch scale
            // runs for 1 second alongside it.
            container.DOShakeRotation(2, 20, 10).OnComplete(FeedbackDone);
            container.DOPunchScale(Vector3.one * 0.2f, 1, 10, 1);
        }
        
        private void FeedbackDone()
        {
            // Hides all four feedback containers, whichever one was shown.
            correctZoneFeedbackCorrect.gameObject.SetActive(false);
            correctZoneFeedbackWrong.gameObject.SetActive(false);
            wrongZoneFeedbackCorrect.gameObject.SetActive(false);
            wrongZoneFeedbackWrong.gameObject.SetActive(false);
        }
    }
}
