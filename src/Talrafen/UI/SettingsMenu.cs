/*
 * Runs a slide-in settings panel plus launchers that instantiate the sound, display, disclaimer,
 * parental area and credits prefabs. Toggle punches the toggle button and then calls Show or Hide.
 * Show activates the object and tweens the content to anchored Y 0. Hide tweens it to the
 * content's height and deactivates the object when that tween completes. _opened tracks the
 * intended state, and _tween holds the single running slide.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Talrafen.UI
{
    public class SettingsMenu : MonoBehaviour
    {
        [SerializeField] private Button toggleButton;
        [SerializeField] private RectTransform content;
        [SerializeField] private SoundMenu soundMenu;
        [SerializeField] private DisplayMenu displayMenu;
        [SerializeField] private RectTransform disclaimerPrefab;
        [SerializeField] private RectTransform parentalAreaPrefab;
        [SerializeField] private RectTransform creditsPrefab;

        /// <summary>
        /// Set true by SetVisible in Show, but cleared at the start of Hide, so a toggle during the
        /// closing slide reopens the menu.
        /// </summary>
        private bool _opened;
        private Tweener _tween;
        private Tweener _punchTween;

        private float GetClosedPos()
        {
            return content.rect.height;
        }

        private float GetOpenPos()
        {
            return 0;
        }

        void Awake()
        {
        }

        void Start()
        {
            SetVisible(false);
        }

        public void Toggle()
        {
            // Killing an unfinished punch and resetting the scale to one keeps repeated presses
            // from leaving the button at a partly scaled size.
            if (_punchTween != null && _punchTween.IsActive())
            {
                _punchTween.Kill();
            }

            toggleButton.transform.localScale = Vector3.one;

            _punchTween = toggleButton.transform.DOPunchScale(Vector3.one * 0.05f, 0.5f);

            if (_opened)
            {
                Hide();
            }
            else
            {
                Show();
            }
        }

        public void ShowSoundMenu()
        {
            Instantiate(soundMenu);
        }

        public void ShowDisplayMenu()
        {
            Instantiate(displayMenu);
        }

        public void ShowDisclaimer()
        {
            Instantiate(disclaimerPrefab);
        }

        public void ShowParentalArea()
        {
            Instantiate(parentalAreaPrefab);
        }

        public void ShowCredits()
        {
            Instantiate(creditsPrefab);
        }

        private void Show()
        {
            if (_opened)
            {
                return;
            }

            if (_tween != null && _tween.IsActive())
            {
                // Killing the closing slide also drops its completion callback, so the menu is not
                // deactivated after it reopens.
                _tween.Kill();
            }

            _tween = content.DOAnchorPosY(GetOpenPos(), 0.5f);

            SetVisible(true);
        }

        private void Hide()
        {
            if (!_opened)
            {
                return;
            }

            if (_tween != null && _tween.IsActive())
            {
                _tween.Kill();
            }

            _opened = false;
            _tween = content.DOAnchorPosY(GetClosedPos(), 0.5f);
            _tween.onComplete = () => { SetVisible(false); };
        }

        private void SetVisible(bool value)
        {
            gameObject.SetActive(value);
            _opened = value;
        }
    }
}
