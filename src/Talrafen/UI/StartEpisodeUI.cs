/*
 * Fills the episode start panel with the current episode's name, icon and up to three localized
 * learning goals, and does nothing when no episode is current.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Talrafen.Episodes;

namespace Talrafen.UI
{
    public class StartEpisodeUI : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI subTitle;
        [SerializeField] private GameObject[] entries;
        [SerializeField] private Image episodeIcon;

        void Start()
        {
            if (EpisodeManager.CurrentEpisode == null)
            {
                return;
            }

            subTitle.text = EpisodeManager.CurrentEpisode.EpisodeName;
            episodeIcon.sprite = EpisodeManager.CurrentEpisode.PanelIcon;

            var learningGoals = EpisodeManager.CurrentEpisode.LearningGoals;
            // Exactly three entries are handled: with two goals, entries 0 and 1 get text and
            // entry 2 is hidden. Goals past the third are ignored, and entries needs at least
            // three elements.
            for (int i = 0; i < 3; i++)
            {
                if (i < learningGoals.Length)
                {
                    entries[i].GetComponentInChildren<TextMeshProUGUI>().text =
                    new LocalizedString(learningGoals[i]);
                }
                else
                {
                    entries[i].SetActive(false);
                }
            }
        }
    }
}
