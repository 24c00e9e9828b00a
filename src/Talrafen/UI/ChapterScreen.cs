/*
 * Creates one chapter button per episode at startup and then hides itself. Each call to Show
 * refreshes the buttons' lock states from the save game before making the screen visible.
 */
using Talrafen.Savegame;
using System.Collections.Generic;
using UnityEngine;
using Talrafen.Episodes;

namespace Talrafen.UI
{
    public class ChapterScreen : MonoBehaviour
    {
        [SerializeField] private EpisodeCollection _episodes;
        [SerializeField] private ChapterButton _chapterButtonPrefab;
        [SerializeField] private Transform _chapterButtonContainer;
        [SerializeField] private CharacterScreen _characterScreen;

        /// <summary>
        /// Buttons are added in episode order, so index i here matches _episodes.Episodes[i].
        /// </summary>
        List<ChapterButton> _chapterButtons = new List<ChapterButton>();

        void Awake()
        {
            foreach (EpisodeDefinition episode in _episodes.Episodes)
            {
                ChapterButton chapterButton = Instantiate(_chapterButtonPrefab, _chapterButtonContainer);
                chapterButton.Init(episode, _characterScreen);
                chapterButton.name = "Chapter Button " + episode.name;
                _chapterButtons.Add(chapterButton);
            }

            Hide();
        }

        public void Show()
        {
            // States are recomputed on every Show, so progress saved while the screen was hidden
            // appears the next time it opens.
            ChapterUnlockLogic();
            SetVisible(true);
        }

        public void Hide()
        {
            SetVisible(false);
        }

        private void SetVisible(bool value)
        {
            gameObject.SetActive(value);
        }

        void ChapterUnlockLogic()
        {
            // Requires at least one episode, because both lists are indexed at 0.
            _chapterButtons[0].SetState(ChapterButton.State.Unlocked);
            bool isFirstChapterComplete = SaveGame.HasCompletedEpisode(_episodes.Episodes[0]);

            // Only the first episode's completion is checked. For example, with three episodes and
            // episode 0 unfinished, buttons 1 and 2 are both Locked.
            for (int i = 1; i < _chapterButtons.Count; i++)
            {
                _chapterButtons[i].SetState(isFirstChapterComplete == true ? ChapterButton.State.Unlocked : ChapterButton.State.Locked);
            }
        }
    }
}
