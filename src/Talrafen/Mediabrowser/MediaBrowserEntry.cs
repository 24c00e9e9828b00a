using UnityEngine;
using UnityEngine.UI;

namespace Talrafen.Mediabrowser
{
    /// <summary>
    /// One tile of the media browser: the entry's thumbnail and a mark while it is unseen.
    /// </summary>
    public class MediaBrowserEntry : MonoBehaviour
    {
        [SerializeField]
        private Image _thumbnail;
        [SerializeField]
        private GameObject _unseenMark;

        public void Setup(GameStateMediaBrowser entry, bool unseen)
        {
            _thumbnail.sprite = entry.ThumbnailImage;
            _unseenMark.SetActive(unseen);
        }
    }
}
