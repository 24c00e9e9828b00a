/*
 * Keeps a scrollable list of media entries and a localized current-of-total counter. Init sets the
 * expected total and each Add creates an entry and raises the count, with both refreshing the
 * counter.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Talrafen.Mediabrowser
{
    public class MediaBrowserMenu : MonoBehaviour
    {
        [SerializeField]
        private MediaBrowserEntry _mediaBrowserEntryPrefab;
        [SerializeField]
        private ScrollRect        _scrollRect;
        [SerializeField]
        private RectTransform     _content;
        [SerializeField]
        private I2.Loc.LocalizationParamsManager _parameter;
        
        private int _count;
        private int _total;

        private void Awake()
        {
            
        }
        
        public void Init(int maxCount)
        {
            _total = maxCount;
            UpdateCount();
        }

        public void Add(GameStateMediaBrowser gameState, GameStateMediaBrowser.Status status)
        {
            // The new entry is parented under the content transform and receives only the status's
            // Unseen flag.
            Instantiate(_mediaBrowserEntryPrefab, _content).Setup(gameState, status.Unseen);
            _count++;
            UpdateCount();
        }

        public void Show()
        {
            // Resets the scroll to its left edge so each opening starts there.
            _scrollRect.horizontalNormalizedPosition = 0;
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public bool IsEmpty()
        {
            return _count == 0;
        }

        private void UpdateCount()
        {
            _parameter.SetParameterValue("current", _count.ToString(), true);
            // The total never shows less than the current count; for example, five adds after
            // Init(3) display 5 of 5.
            _parameter.SetParameterValue("total", Mathf.Max(_count, _total).ToString(), true);
        }
    }
}
