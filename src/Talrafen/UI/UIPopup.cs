/*
 * Shows a notification that slides in from x 600 to 0 over 0.3 s, plays its clip once in Start and
 * destroys itself 5 s after Setup. Awake runs during instantiation, before Setup, so the container
 * starts off to the side. Setup must run before Start for its clip and text to be used.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Talrafen.Navigation;

namespace Talrafen.UI
{
    public class UIPopup : MonoBehaviour
    {
        private const float TIME_ALIVE = 5;
        private const float TIME_TO_FADEIN = 0.3f;
        private const int INITIAL_CONTAINER_OFFSET = 600;

        [SerializeField] private Image _image;
        [SerializeField] private TextMeshProUGUI _text;
        [SerializeField] private RectTransform _container;

        private AudioClip _clip;
        private float _timeAlive;

        void Awake()
        {
            _container.anchoredPosition = new Vector2(INITIAL_CONTAINER_OFFSET, _container.anchoredPosition.y);
        }

        public void Setup(Sprite icon, Color color, string text, AudioClip clip)
        {
            _image.sprite = icon;
            _image.color = color;
            _text.text = text;
            _timeAlive = 0;
            _clip = clip;
        }

        void Start()
        {
            SoundPlayer.PlayOneShot(_clip);
        }

        void Update()
        {
            _timeAlive += Time.deltaTime;

            // Eased progress: at 0.15 s the ratio is 0.5 and SmoothStep gives 300; from 0.3 s on,
            // the offset stays at 0.
            var offset = Mathf.SmoothStep(
                INITIAL_CONTAINER_OFFSET,
                0.0f,
                Mathf.Clamp(_timeAlive, 0.0f, TIME_TO_FADEIN) / TIME_TO_FADEIN);
            _container.anchoredPosition = new Vector2(offset, _container.anchoredPosition.y);

            if (_timeAlive >= TIME_ALIVE)
            {
                Destroy(gameObject);
            }
        }
    }
}
