// Stand-in for UnityEngine.AudioSource, written for this project from the game's calls: it plays in game time;
// Play runs the clip for its length (or on, when looping), PlayOneShot plays a clip over it, Stop ends both.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [SerializeField]
        private AudioClip m_Clip;

        [SerializeField]
        private bool m_Loop;

        [SerializeField]
        private bool m_Mute;

        [SerializeField]
        private bool m_PlayOnAwake = true;

        [NonSerialized]
        private bool _playing;

        [NonSerialized]
        private float _time;

        [NonSerialized]
        private readonly List<float> _oneShotsLeft = new List<float>();

        public AudioClip clip
        {
            get => m_Clip;
            set => m_Clip = value;
        }

        public bool loop
        {
            get => m_Loop;
            set => m_Loop = value;
        }

        public bool mute
        {
            get => m_Mute;
            set => m_Mute = value;
        }

        /// <summary>True while the clip or a one-shot is playing.</summary>
        public bool isPlaying => _playing || _oneShotsLeft.Count > 0;

        public void Play()
        {
            if (m_Clip == null)
                return;
            _playing = true;
            _time = 0f;
        }

        public void Stop()
        {
            _playing = false;
            _time = 0f;
            _oneShotsLeft.Clear();
        }

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);

        /// <summary>
        /// volumeScale is ignored here, while in Unity it scales the one-shot's volume.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null)
            {
                Debug.LogWarning("PlayOneShot was called with a null AudioClip.");
                return;
            }
            _oneShotsLeft.Add(clip.length);
        }

        private void OnEnable()
        {
            if (m_PlayOnAwake && m_Clip != null)
                Play();
        }

        private void OnDisable()
        {
            _playing = false;
            _oneShotsLeft.Clear();
        }

        private void Update()
        {
            // Playback advances by Time.deltaTime, so Time.timeScale slows or freezes it here,
            // whereas Unity's audio runs on its own clock whatever the timeScale.
            float delta = Time.deltaTime;
            for (int i = _oneShotsLeft.Count - 1; i >= 0; i--)
            {
                _oneShotsLeft[i] -= delta;
                if (_oneShotsLeft[i] <= 0f)
                    _oneShotsLeft.RemoveAt(i);
            }
            if (!_playing || m_Clip == null)
                return;
            _time += delta;
            float length = m_Clip.length;
            if (_time < length)
                return;
            if (m_Loop && length > 0f)
            {
                _time %= length;
            }
            else
            {
                _playing = false;
                _time = 0f;
            }
        }
    }
}
