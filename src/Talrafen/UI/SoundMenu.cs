/*
 * Mutes or unmutes speech and music on an AudioMixer by setting their volume parameters to 0 or
 * -80, and records each mute as a PlayerPrefs key. The master volume goes to -80 only when both
 * mute keys are present, and back to 0 when either channel is unmuted.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace Talrafen.UI
{
    public class SoundMenu : MonoBehaviour
    {
        [SerializeField] private AudioMixer mixer;
        [SerializeField] private UISlider speechSlider;
        [SerializeField] private UISlider musicSlider;

        private void Awake()
        {
        }

        private void Start()
        {
            // A slider shows as on only when the mixer value is exactly 0; any other level counts
            // as muted.
            if (mixer.GetFloat("VolumeSpeech", out float volumeSpeech))
            {
                speechSlider.Set(volumeSpeech == 0);
            }

            if (mixer.GetFloat("VolumeMusic", out float volumeMusic))
            {
                musicSlider.Set(volumeMusic == 0);
            }
        }

        public void OnSpeechButton(bool active)
        {
            mixer.SetFloat("VolumeSpeech", active ? 0 : -80);

            if (active)
            {
                PlayerPrefs.DeleteKey("SPEECH_MUTE");
                mixer.SetFloat("VolumeMaster", 0);
            }
            else
            {
                PlayerPrefs.SetInt("SPEECH_MUTE", 1);
                // Example: if music was already muted, MUSIC_MUTE is set, so muting speech now
                // also drops VolumeMaster to -80.
                if (PlayerPrefs.HasKey("MUSIC_MUTE"))
                {
                    mixer.SetFloat("VolumeMaster", -80);
                }
            }
        }

        public void OnMusicButton(bool active)
        {
            mixer.SetFloat("VolumeMusic", active ? 0 : -80);

            if (active)
            {
                PlayerPrefs.DeleteKey("MUSIC_MUTE");
                mixer.SetFloat("VolumeMaster", 0);
            }
            else
            {
                PlayerPrefs.SetInt("MUSIC_MUTE", 1);
                if (PlayerPrefs.HasKey("SPEECH_MUTE"))
                {
                    mixer.SetFloat("VolumeMaster", -80);
                }
            }
        }
    }
}
