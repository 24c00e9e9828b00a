/*
 * Runs a mock reverse image search inside a modal canvas. At Awake it spawns one thumbnail button
 * for each acquired, non-video media entry; a click shows a loading page for 1.5 seconds and then
 * opens the result page matched to that entry. Opening a page shows a localized comment, plays its
 * voice clip if one loads, and can complete a quest. Back and close return from a result to the
 * home view and remember the page so Forward can reopen it; from the home view, close closes the
 * modal. A dropdown and the search group slide in opposite order with DOTween.
 */
using System.Collections.Generic;
using DG.Tweening;
using I2.Loc;
using Talrafen.GameState;
using Talrafen.Mediabrowser;
using Talrafen.Navigation;
using Talrafen.Util;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

namespace Talrafen.Minigame
{
    [RequireComponent(typeof(ModalCanvas))]
    public class ReverseImageSearch : MonoBehaviour
    {
        [System.Serializable]
        public struct SearchResult
        {
            public GameStateMediaBrowser state;
            public GameObject page;
            public LocalizedString comment;
            public GameStateQuest completeQuest;
        }

        [SerializeField] private Transform _buttonContainer;
        [SerializeField] private ReverseImageSearchButton _buttonPrefab;
        [SerializeField] private GameObject _loadingPage;
        [SerializeField] private GameObject _defaultResult;
        [SerializeField] private List<SearchResult> _searchResults = new List<SearchResult>();
        [SerializeField] private Button _buttonClose;
        [SerializeField] private Button _buttonBack;
        [SerializeField] private Button _buttonForward;
        [SerializeField] private Button _buttonFavorite;
        [SerializeField] private Button _buttonSearch;
        [SerializeField] private Button _buttonToggleDropdown;
        [SerializeField] private RectTransform _dropdown;
        [SerializeField] private RectTransform _searchGroup;

        private bool _dropdownOpened = false;
        private Tweener _dropdownTween;
        private Tweener _searchGroupTween;

        [SerializeField]
        private GameObject _noImagesNote;

        /// <summary>
        /// Index of the page Forward can reopen, or -1 once it has been used; _currentPage is -1
        /// for the default result.
        /// </summary>
        private int _previousPage;
        private int _currentPage;
        private bool _onHomePage;

        [SerializeField]
        private GameObject _webbyContainer;
        
        [SerializeField]
        private TextMeshProUGUI _webbyLabel;
        
        [SerializeField]
        private AudioSource _audioSource;

        private void Awake()
        {
            foreach (KeyValuePair<GameStateMediaBrowser, GameStateMediaBrowser.Status> entry in GameStateMediaBrowser.GetAll())
            {
                if (entry.Value.Acquired && entry.Key.MediaType != GameStateMediaBrowser.Type.VIDEO)
                {
                    ReverseImageSearchButton button = Instantiate(_buttonPrefab, _buttonContainer);
                    // FindIndex yields -1 when no search result lists this media entry, and
                    // GetPageAt then shows the default result; the index is captured per iteration
                    // for the click lambda.
                    int searchResultIndex = _searchResults.FindIndex(x => x.state == entry.Key);

                    button.Init(
                        entry.Key.ThumbnailImage,
                        () => OpenWithDelay(searchResultIndex)
                    );

                    // The hint stays visible only if no button was spawned.
                    _noImagesNote.SetActive(false);
                }
            }

            _buttonClose.onClick.AddListener(Close);
            _buttonBack.onClick.AddListener(Close);
            _buttonForward.onClick.AddListener(Forward);
            // Start on the home view with nothing to go back or forward to.
            _buttonBack.interactable = false;
            _buttonForward.interactable = false;
            _onHomePage = true;

            _defaultResult.SetActive(false);
            _loadingPage.SetActive(false);

            foreach (SearchResult result in _searchResults)
            {
                result.page.SetActive(false);
            }

            _buttonToggleDropdown.onClick.AddListener(ToggleDropdown);
            // Shifts the dropdown up by its own height as its hidden position; HideDropdown later
            // returns it to local y equal to that height, and ShowDropdown moves it to 0.
            _dropdown.localPosition += Vector3.up * _dropdown.transform.GetComponent<RectTransform>().rect.height;
            _searchGroup.localPosition = Vector3.zero;
            
            _webbyContainer.SetActive(false);
        }

        private void ToggleDropdown()
        {
            if (_dropdownOpened)
            {
                HideDropdown();
            }
            else
            {
                ShowDropdown();
            }
        }

        private void ShowDropdown()
        {
            if (_dropdownOpened)
            {
                return;
            }

            // Killing the running tweens first keeps two tweens from driving the same transform
            // when the toggle is pressed mid-animation.
            SafeKillTween(_dropdownTween);
            SafeKillTween(_searchGroupTween);

            _dropdownOpened = true;
            // On open the search group moves up right away and the dropdown follows after 0.5 s;
            // hiding reverses that order.
            _dropdownTween = _dropdown.DOLocalMoveY(0, 0.5f).SetDelay(0.5f);
            _searchGroupTween = _searchGroup.DOLocalMoveY(362f, 0.5f);
        }

        private void HideDropdown()
        {
            if (!_dropdownOpened)
            {
                return;
            }

            SafeKillTween(_dropdownTween);
            SafeKillTween(_searchGroupTween);

            _dropdownOpened = false;
            _dropdownTween = _dropdown.DOLocalMoveY(_dropdown.transform.GetComponent<RectTransform>().rect.height, 0.5f);
            _searchGroupTween = _searchGroup.DOLocalMoveY(0, 0.5f).SetDelay(0.5f);
        }

        /// <summary>
        /// The tween fields stay null until the first toggle, and IsActive is false for a tween
        /// that is already killed or complete.
        /// </summary>
        private void SafeKillTween(Tween tween)
        {
            if (tween != null && tween.IsActive())
            {
                tween.Kill();
            }
        }

        /// <summary>
        /// Shared by the close and back buttons: on a result page it only returns to the home view,
        /// keeping that page for Forward and stopping any comment audio.
        /// </summary>
        private void Close()
        {
            if (!_onHomePage)
            {
                _buttonBack.interactable = false;
                _buttonForward.interactable = true;
                _previousPage = _currentPage;
                GetPageAt(_currentPage).SetActive(false);
                _currentPage = -1;
                _onHomePage = true;

                _audioSource.Stop();

                return;
            }

            GetComponent<ModalCanvas>().Close();
        }

        private void Forward()
        {
            // Resetting to -1 makes a second Forward press do nothing until another page has been
            // left.
            if (_previousPage >= 0)
            {
                Open(_previousPage);
                _previousPage = -1;
            }
        }

        /// <summary>
        /// Only the loading page is shown during the 1.5 s wait; Open hides it again.
        /// </summary>
        private void OpenWithDelay(int index)
        {
            _loadingPage.SetActive(true);

            DOVirtual.DelayedCall(1.5f, () =>
            {
                Open(index);
            });
        }

        private void Open(int index)
        {
            _loadingPage.SetActive(false);
            _buttonForward.interactable = false;
            _buttonBack.interactable = true;

            GameObject page = GetPageAt(index);

            // Index -1 opens the default result with no comment, no audio and no quest.
            if (index >= 0)
            {
                _webbyContainer.SetActive(true);
                _webbyLabel.text = _searchResults[index].comment;
                
                // The clip path comes from the localized comment with the "Webby" argument and is
                // loaded from Resources; if no clip loads, the text still shows and no audio
                // plays.
                AudioClip audioClip = Resources.Load<AudioClip>(_searchResults[index].comment.GetAudioClipPath("Webby"));

                if (audioClip != null)
                {
                    _audioSource.clip = audioClip;
                    _audioSource.Play();
                }
            }

            // completeQuest is a Unity object, so an unassigned entry tests false and no quest is
            // completed.
            if (index >= 0 && _searchResults[index].completeQuest)
            {
                GameStateQuest.CompleteQuest(_searchResults[index].completeQuest);
            }

            _currentPage = index;
            _onHomePage = false;

            page.SetActive(true);
        }

        private GameObject GetPageAt(int index)
        {
            if (index < 0)
            {
                return _defaultResult;
            }
            return _searchResults[index].page;
        }
    }
}
