/*
 * Runs the minigame menu. In Awake it finds every MinigameUIButton among its children, and it
 * subscribes to their clicks only while enabled. A click on an unlocked minigame opens the
 * variants screen. A locked one shows the locked screen with the localized subtitle, its
 * "{episode}" filled in. Choosing a variant spawns that modal canvas and hides both screens, and
 * its close callback shows the menu again.
 */
using System;
using I2.Loc;
using UnityEngine;
using Talrafen.Navigation;
using Object = UnityEngine.Object;

namespace Talrafen.UI
{
    public class MinigameScreen : MonoBehaviour
    {
        [Tooltip("Locked Minigame Subtitle - has to be localization key!")]
        [SerializeField] private string lockedMinigameSubtitle;
        
        [Header("References")]
        [SerializeField] private MinigameUIVariantsScreen variantsScreen;
        [SerializeField] private MinigameUILockedScreen lockedScreen;

        /// <summary>
        /// These are found once in Awake, so buttons added as children later are not listened to.
        /// </summary>
        private MinigameUIButton[] minigameButtons;

        /// <summary>
        /// The serialized value is a localization key, and each read turns it into text for the
        /// current language.
        /// </summary>
        public string LockedMinigameSubtitle => new LocalizedString(lockedMinigameSubtitle);
        
        private void Awake()
        {
            minigameButtons = GetComponentsInChildren<MinigameUIButton>();
            Hide();
        }
        
        private void OnEnable()
        {
            foreach (MinigameUIButton button in minigameButtons)
            {
                // Pairing this with the removal in OnDisable stops handlers from stacking when the
                // screen is hidden and shown. It also leaves the buttons silent while a minigame
                // is running.
                button.Clicked += OnButtonClicked;
            }

            variantsScreen.VariantClicked += PlayMinigame;
        }

        private void OnDisable()
        {
            foreach (MinigameUIButton button in minigameButtons)
            {
                button.Clicked -= OnButtonClicked;
            }

            variantsScreen.VariantClicked -= PlayMinigame;
        }

        private void OnButtonClicked(MinigameUIButton button)
        {
            if (button.IsMinigameUnlocked())
                variantsScreen.Show(button.Minigame, button.Variants);
            else
                lockedScreen.Show(LockedMinigameSubtitle.Replace("{episode}", button.Episode));
        }

        public void Show()
        {
            SetVisible(true);
        }

        public void Hide()
        {
            SetVisible(false);
        }

        private void SetVisible(bool value)
        {
            this.gameObject.SetActive(value);
        }
        
        #region Minigame Handling
        /// <summary>
        /// This holds the most recently spawned minigame, which its close callback destroys.
        /// </summary>
        private ModalCanvas _current;
        
        private void PlayMinigame(ModalCanvas minigamePrefab)
        {
            _current = Object.Instantiate(minigamePrefab);
            _current.SetCloseCallback(DestroyCurrentMinigame);

            variantsScreen.Hide();
            // Hiding this object runs OnDisable, which removes the click handlers until Show
            // enables it again.
            Hide();
        }

        private void DestroyCurrentMinigame()
        {
            // The menu is shown again before the minigame instance is destroyed.
            Show();
            Object.Destroy(_current.gameObject);
        }
        #endregion
    }
}
