/*
 * On each enable of the end screen, swaps the ambience to the win sound if one is set and fills
 * the subtitle from the localized end-screen template.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using Talrafen.Navigation;
using Talrafen.Util;

namespace Talrafen.Minigame
{
    public class EndMinigameUI : MonoBehaviour
    {
        [SerializeField] [Tooltip("Will grab the minigame title from this textfield. Can usually reference the Title field.")]
        private TMP_Text titleTextSource;
        [SerializeField]
        private string titleFallback = "Minigame";
        [SerializeField]
        private TextMeshProUGUI subtitle;

        [SerializeField]
        private AudioClip winAmbianceSound;

        void Awake()
        {

        }

        private void OnEnable()
        {
            if(winAmbianceSound)
            {
                SoundPlayer.OverrideAmbianceSound(winAmbianceSound);
            }

            // Replaces the {chapter} placeholder with the text of titleTextSource, or with
            // titleFallback when no source is assigned.
            subtitle.text = ScriptLocalization.General_EndScreen.Subtitle.Replace("{chapter}", titleTextSource ? titleTextSource.text : titleFallback);
        }
    }
}
