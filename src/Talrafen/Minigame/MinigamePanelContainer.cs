/*
 * Holds a minigame's intro and end panels and its quit button, and relays button presses to the
 * minigame through the OnStartGame and OnCloseGame delegates. Awake hides both panels, after which
 * the minigame fills and shows the intro. ShowEndPanel sets the win or lose text, plays the
 * matching sound and shows the end panel. The win and lose texts are localization keys, resolved
 * when shown.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Talrafen.Navigation;

namespace Talrafen.Minigame
{
    public class MinigamePanelContainer : MonoBehaviour
    {
        [Tooltip("Won text - has to be localization key!")]
        [SerializeField]
        private string wonText;
        [Tooltip("Lost text - has to be localization key!")]
        [SerializeField]
        private string lostText;
        [SerializeField]
        private RectTransform introPanel;
        [SerializeField]
        private TMP_Text introTitle;
        [SerializeField]
        private TMP_Text introTextField;
        [SerializeField]
        private TMP_Text endTextField;
        [SerializeField]
        private RectTransform endPanel;
        [SerializeField]
        private Button btnQuit;
        [SerializeField]
        private AudioClip wonSound;
        [SerializeField]
        private AudioClip lostSound;

        public string WonText => new I2.Loc.LocalizedString(wonText);
        public string LostText => new I2.Loc.LocalizedString(lostText);

        /// <summary>
        /// Both start with an empty handler, so invoking them works even when nothing has
        /// subscribed.
        /// </summary>
        public Action OnStartGame = () => { };
        public Action OnCloseGame = () => { };

        private void Awake()
        {
            Reset();
        }

        public void Reset()
        {
            // Both panels start hidden, and only the quit button is visible.
            introPanel.gameObject.SetActive(false);
            endPanel.gameObject.SetActive(false);


            btnQuit.gameObject.SetActive(true);
        }

        public void SetIntroText(string introTitle, string introText)
        {
            this.introTitle.SetText(introTitle);
            introTextField.SetText(introText);
        }

        public void ShowEndPanel(bool hasWon)
        {
            // True picks the won text and sound, false the lost ones.
            if (hasWon)
            {
                endTextField.SetText(WonText);

                SoundPlayer.PlayOneShot(wonSound);
            }
            else
            {
                endTextField.SetText(LostText);
                SoundPlayer.PlayOneShot(lostSound);
            }

            endPanel.gameObject.SetActive(true);
            // The quit button is hidden while the end panel is up and shown again by HideEndPanel.
            btnQuit.gameObject.SetActive(false);
        }

        public void HideEndPanel()
        {
            endPanel.gameObject.SetActive(false);

            btnQuit.gameObject.SetActive(true);
        }

        public void ShowIntroPanel()
        {
            introPanel.gameObject.SetActive(true);
        }

        public void CloseGame()
        {
            // MinigameCanvas subscribes here in CloseWithScore to close itself.
            OnCloseGame();
        }

        public void StartGame()
        {
            // Listeners run before the intro panel is hidden.
            OnStartGame();
            introPanel.gameObject.SetActive(false);
        }
    }
}
