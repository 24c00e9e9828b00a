/*
 * Shows the end-of-episode screen with main and side quest progress, and marks the current episode
 * complete in the save game. When the episode has a decide game, the summary panel is hidden and a
 * DecideGame child is spawned. Its finishing score reveals the panel and sets how strongly the
 * success graphic shows. With no current episode, the panel shows at once, the subtitle uses
 * "Editor" and nothing is saved.
 */
using DG.Tweening;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Talrafen.Episodes;
using Talrafen.GameState;
using Talrafen.Savegame;

namespace Talrafen.UI
{
    public class EndEpisodeUI : MonoBehaviour
    {
        [SerializeField] private ChapterProgress _progressMain = null;
        [SerializeField] private ChapterProgress _progressSide = null;
        [SerializeField] private TextMeshProUGUI _subtitle= null;
        [SerializeField] private RectTransform endEpisodePanel;

        [SerializeField] private DecideGame decideGamePrefab;

        [SerializeField] private CanvasGroup successCanvasGroup;

        [SerializeField] private GameObject _containerSide = null;

        [SerializeField] private Image _episodeIcon;

        private void Awake()
        {
            if (EpisodeManager.CurrentEpisode != null)
            {
                _episodeIcon.sprite = EpisodeManager.CurrentEpisode.PanelIcon;
                
                if (EpisodeManager.CurrentEpisode.HasDecideGame)
                {
                    endEpisodePanel.gameObject.SetActive(false);
                    Instantiate(decideGamePrefab, transform).Init(EpisodeManager.CurrentEpisode, ShowPanelWithScore);
                }
                else
                {
                    endEpisodePanel.gameObject.SetActive(true);
                    // Without a decide game, the success graphic is hidden entirely.
                    successCanvasGroup.gameObject.SetActive(false);
                }
            }
            else
            {
                endEpisodePanel.gameObject.SetActive(true);
                successCanvasGroup.gameObject.SetActive(false);
            }
        }

        private void Start()
        {
            int totalMainQuests = EpisodeManager.CurrentEpisode == null ? 0 : EpisodeManager.CurrentEpisode.NumberOfMainQuests;
            int totalSideQuests = EpisodeManager.CurrentEpisode == null ? 0 : EpisodeManager.CurrentEpisode.NumberOfSideQuests;
            
            _progressMain.Set( GameStateQuest.CompletedMainQuests, totalMainQuests );
            _progressSide.Set( GameStateQuest.CompletedSideQuests, totalSideQuests );

            if( totalSideQuests == 0 )
            {
                // Hides the side progress when the episode has no side quests or there is no
                // current episode.
                _containerSide.SetActive( false );
            }

            _subtitle.text = ScriptLocalization.General_EndScreen.Subtitle.Replace("{chapter}", EpisodeManager.CurrentEpisode == null ? "Editor" : EpisodeManager.CurrentEpisode.EpisodeName);

            if( EpisodeManager.CurrentEpisode != null )
            {
                // Completion is saved in Start, whatever the decide game score turns out to be.
                SaveGame.CompleteEpisode( EpisodeManager.CurrentEpisode );
            }
        }

        private void ShowPanelWithScore(int score)
        {
            endEpisodePanel.gameObject.SetActive(true);
            // Only a score of 100, with every answer right, shows the success group fully; any
            // lower score dims it to 0.2.
            successCanvasGroup.alpha = score >= 100 ? 1f : 0.2f;
        }
    }
}
