/*
 * While this component is enabled, its clip overrides the ambiance sound; disabling it passes null
 * to SoundPlayer.OverrideAmbianceSound.
 */
using UnityEngine;

namespace Talrafen.Navigation
{
    public class AmbianceSoundOverride : MonoBehaviour
    {
        [SerializeField] private AudioClip audioClip;

        private void OnEnable()
        {
            SoundPlayer.OverrideAmbianceSound(audioClip);
        }
        private void OnDisable()
        {
            SoundPlayer.OverrideAmbianceSound(null);
        }
    }
}
