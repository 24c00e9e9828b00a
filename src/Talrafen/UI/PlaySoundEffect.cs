/*
 * Plays its assigned clip through SoundPlayer as a one-shot, once in Start when _playOnStart is
 * set, and each time Play is called.
 */
using UnityEngine;
using Talrafen.Navigation;

namespace Talrafen.UI
{
    public class PlaySoundEffect : MonoBehaviour
    {
        [SerializeField]
        private AudioClip _clip;

        [SerializeField] private bool _playOnStart = false;

        void Awake()
        {
        }

        void Start()
        {
            if (!_playOnStart)
                return;
            SoundPlayer.PlayOneShot(_clip);
        }

        public void Play()
        {
            SoundPlayer.PlayOneShot(_clip);
        }
    }
}
