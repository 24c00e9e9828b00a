/*
 * Drives one chapter entry in chapter selection. Init binds an episode and the character screen,
 * and SetState picks from the save data which overlay and buttons appear. The button handlers
 * either resume a saved episode or send the player to the character screen, after a confirm prompt
 * in the case of a restart. The isLocked flag turns every state into coming soon.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Talrafen.Episodes;
using Talrafen.GameState;
using Talrafen.Savegame;

namespace Talrafen.UI
{
    public class ChapterButton : MonoBehaviour
    {
        /// <summary>
        /// Set by Init; the locked and unlocked cases in SetState read it, so Init must run before
        /// those.
        /// </summary>
        private EpisodeDefinition episodeToStart;

        [SerializeField]
        private bool isLocked = false;

        [SerializeField]
        private GameObject buttons = null;

        [SerializeField]
        private Button playButton = null;

        [SerializeField]
        private Button restartButton = null;

        [SerializeField]
        private Image image = null;

        [SerializeField]
        private ChapterProgress chapterProgress = null;

        [SerializeField]
        private TextMeshProUGUI chapterName = null;

        [SerializeField]
        private GameObject locked = null;
        [SerializeField]
        private GameObject comingSoon = null;
        [SerializeField]
        private GameObject completed = null;

        [SerializeField]
        private UIPrompt uiPromptPrefab = null;

        private CharacterScreen characterScreen;

        private void Awake()
        {
        }

        public void Init(EpisodeDefinition episode, CharacterScreen screen)
        {
            chapterName.text = episode.EpisodeName;

            if (!isLocked)
            {
                completed.SetActive(SaveGame.HasCompletedEpisode(episode));
            }
            else
            {
                completed.SetActive(false);
                // This call runs before episodeToStart is assigned, which works because the
                // coming-soon case reads no episode data.
                SetState(State.ComingSoon);
            }

            episodeToStart = episode;
            characterScreen = screen;
        }

        public void SetState(State state)
        {
            if (isLocked)
                state = State.ComingSoon;
            // Everything is hidden first, so each case only has to switch on its own parts.
            locked.SetActive(false);
            comingSoon.SetActive(false);
            playButton.gameObject.SetActive(false);
            restartButton.gameObject.SetActive(false);
            chapterProgress.gameObject.SetActive(false);
            buttons.gameObject.SetActive(false);

            switch (state)
            {
                case State.Locked:
                    locked.SetActive(true);
                    image.sprite = episodeToStart.LockedIcon;
                    break;

                case State.Unlocked:
                    buttons.SetActive(true);
                    playButton.gameObject.SetActive(true);
                    image.sprite = episodeToStart.Icon;
                    // Restart and progress appear only when a save exists; for example, 2 of 5
                    // main quests done shows 2/5.
                    if (SaveGame.HasSaveGameForEpisode(episodeToStart))
                    {
                        restartButton.gameObject.SetActive(true);
                        chapterProgress.gameObject.SetActive(true);
                        chapterProgress.Set(SaveGame.GetCompletedQuests(episodeToStart),
                            episodeToStart.NumberOfMainQuests);
                    }
                    
                    break;

                case State.ComingSoon:
                    comingSoon.SetActive(true);
                    break;
            }
        }

        public void PlayButtonPressed()
        {
            if (SaveGame.HasSaveGameForEpisode(episodeToStart))
            {
                // Disabled so that a second press cannot resume the episode again.
                playButton.interactable = false;
                SaveGame.ResumeEpisode(episodeToStart);
            }
            else
            {
                // Without a save, a new run starts from the character screen.
                characterScreen.Show(episodeToStart);
            }
        }

        public void RestartButtonPressed()
        {
            var instance = Instantiate(uiPromptPrefab);
            // OnRestart is the only callback passed, and it opens the character screen for the
            // same episode, just as a new start would.
            instance.Setup(ScriptLocalization.General_ChapterSelection_RestartPrompt.Text, ScriptLocalization.General.Yes, ScriptLocalization.General.No, OnRestart);
        }

        private void OnRestart()
        {
            characterScreen.Show(episodeToStart);
        }

        /// <summary>
        /// ComingSoon replaces any other value whenever isLocked is set.
        /// </summary>
        public enum State
        {
            Locked,
            Unlocked,
            ComingSoon
        }
    }
}
