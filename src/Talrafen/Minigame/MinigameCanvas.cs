/*
 * Base for the minigame screens. On Start it fills and shows the intro panel of a child
 * MinigamePanelContainer, and subclasses end a round by calling CloseWithScore. A score of at
 * least Highscore shows the win panel and unlocks the minigame in the save game, and any lower
 * score shows the lose panel. The canvas closes only after the panel container raises OnCloseGame,
 * and GetScore reports -1 until a score is set.
 */
using System;
using UnityEngine;
using Talrafen.Navigation;
using Talrafen.Savegame;

namespace Talrafen.Minigame
{
    public abstract class MinigameCanvas : ModalCanvas
    {
        /// <summary>
        /// Win threshold: a score of 100 passes and 99 fails.
        /// </summary>
        const int Highscore = 100;

        public abstract string MinigameID { get; }

        [Tooltip("Intro title - has to be localization key!")]
        [SerializeField]
        private string introTitle = "";
        [Tooltip("Intro text - has to be localization key!")]
        [SerializeField]
        private string introText = "";
        [SerializeField]
        protected AudioClip correctSound;
        [SerializeField]
        protected AudioClip wrongSound;

        public string IntroTitle => new I2.Loc.LocalizedString(introTitle);
        public string IntroText => new I2.Loc.LocalizedString(introText);

        public Action onStartGame = () => { };

        private int _score = -1;
        protected MinigamePanelContainer panelContainer;

        protected virtual void Start()
        {
            panelContainer = GetComponentInChildren<MinigamePanelContainer>();

            panelContainer.SetIntroText(IntroTitle, IntroText);
            panelContainer.ShowIntroPanel();
        }

        /// <summary>
        /// Stores the score and shows the end panel, but the canvas stays open until the panel
        /// container raises OnCloseGame.
        /// </summary>
        public void CloseWithScore(int score)
        {
            _score = score;
            panelContainer.OnCloseGame += CloseGame;

            if (_score >= Highscore)
            {
                panelContainer.ShowEndPanel(true);
                SaveGame.UnlockMinigame(MinigameID);
            }
            else
            {
                panelContainer.ShowEndPanel(false);
            }
        }

        protected void PlayCorrectSound()
        {
            SoundPlayer.PlayOneShot(correctSound);
        }

        protected void PlayWrongSound()
        {
            SoundPlayer.PlayOneShot(wrongSound);
        }

        void CloseGame()
        {
            // Unsubscribes before closing so the handler runs once for this CloseWithScore.
            panelContainer.OnCloseGame -= CloseGame;
            Close();
        }

        public int GetScore()
        {
            return _score;
        }
    }
}
