// Stand-in for UnityEngine.Video.VideoPlayer, written for this project from the game's calls. It plays in game
// time: Prepare (or Play) gets the clip ready on the next frame (prepareCompleted), playback then runs for the
// clip's length and raises loopPointReached, going on from the start when looping and stopping otherwise.
// Without a clip, preparing fails with errorReceived.
using System;

namespace UnityEngine.Video
{
    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        public delegate void ErrorEventHandler(VideoPlayer source, string message);

        [SerializeField]
        private VideoClip m_Clip;

        [SerializeField]
        private bool m_IsLooping;

        [SerializeField]
        private RenderTexture m_TargetTexture;

        [NonSerialized]
        private bool _preparing;

        [NonSerialized]
        private int _prepareFrame;

        [NonSerialized]
        private bool _prepared;

        [NonSerialized]
        private bool _playing;

        [NonSerialized]
        private int _playFrame;

        [NonSerialized]
        private double _time;

        [field: NonSerialized]
        public event EventHandler prepareCompleted;

        [field: NonSerialized]
        public event EventHandler loopPointReached;

        [field: NonSerialized]
        public event ErrorEventHandler errorReceived;

        public VideoClip clip
        {
            get => m_Clip;
            set
            {
                if (m_Clip == value)
                    return;
                m_Clip = value;
                _prepared = false;
                _preparing = false;
                _time = 0;
            }
        }

        public bool isLooping
        {
            get => m_IsLooping;
            set => m_IsLooping = value;
        }

        /// <summary>
        /// The texture is only stored and no frames are drawn into it here, while Unity renders the
        /// video into this texture when the render mode is RenderTexture.
        /// </summary>
        public RenderTexture targetTexture
        {
            get => m_TargetTexture;
            set => m_TargetTexture = value;
        }

        /// <summary>True from Play until Pause, Stop or the end of a clip that does not loop.</summary>
        public bool isPlaying => _playing;

        private double length => m_Clip != null ? m_Clip.length : 0;

        public void Prepare()
        {
            if (_prepared || _preparing)
                return;
            _preparing = true;
            _prepareFrame = Time.frameCount;
        }

        public void Play()
        {
            if (_playing)
                return;
            _playing = true;
            _playFrame = Time.frameCount;
            if (_time >= length)
                _time = 0;
            if (!_prepared)
                Prepare();
        }

        public void Pause() => _playing = false;

        public void Stop()
        {
            _playing = false;
            _preparing = false;
            _prepared = false;
            _time = 0;
        }

        private void OnDisable() => Stop();

        private void Update()
        {
            if (_preparing && Time.frameCount > _prepareFrame)
            {
                _preparing = false;
                if (m_Clip == null)
                {
                    _playing = false;
                    errorReceived?.Invoke(this, "No video clip to prepare.");
                    return;
                }
                _prepared = true;
                if (_playing)
                    _playFrame = Time.frameCount;
                prepareCompleted?.Invoke(this);
                return;
            }
            if (!_playing || !_prepared || Time.frameCount <= _playFrame)
                return;
            // Playback advances by Time.deltaTime, so Time.timeScale changes its speed here, while
            // Unity's player follows the audio DSP clock by default.
            _time += Time.deltaTime;
            double clipLength = length;
            if (_time < clipLength)
                return;
            if (m_IsLooping && clipLength > 0)
            {
                _time %= clipLength;
            }
            else
            {
                _playing = false;
                _time = clipLength;
            }
            loopPointReached?.Invoke(this);
        }
    }
}
