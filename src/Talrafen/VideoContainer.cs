/*
 * Plays a video clip with the music muted and can offer a skip button after a delay. When the
 * video ends or is skipped, it stops playback, restores the music and raises both the C# event and
 * the inspector event. Enabling the object starts playback when playOnEnable is set, and finishing
 * can disable the object again.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Video;
using Talrafen.Navigation;

namespace Talrafen
{
    public class VideoContainer : MonoBehaviour
    {
        [SerializeField]
        private VideoPlayer videoPlayer;

        [SerializeField]
        private VideoClip videoClip;

        [SerializeField]
        private bool playOnEnable = true;

        [SerializeField]
        private bool disableOnDone = true;

        [Space]
        [Header("Skip Video")]
        [SerializeField]
        private bool isSkippable = true;

        [SerializeField]
        private float skippableAfterSeconds = 1f;

        [SerializeField]
        private Button skipButton;

        [SerializeField] private UnityEvent videoPlaybackDone;

        public event Action VideoDone;

        private Coroutine waitForSkipCoroutine;

        private void Awake()
        {
            skipButton.gameObject.SetActive(false);
            videoPlayer.errorReceived += LogError;
        }

        private void OnEnable()
        {
            // A looping player never reaches an end here, so only non-looping ones listen for it;
            // OnDisable repeats the same check to unsubscribe.
            if (!videoPlayer.isLooping)
            {
                videoPlayer.loopPointReached += VideoPlayerFinished;
            }

            if (playOnEnable)
            {
                PlayVideo();
            }
        }
        
        private void OnDisable()
        {
            if (!videoPlayer.isLooping)
            {
                videoPlayer.loopPointReached -= VideoPlayerFinished;
            }
        }

        public void PlayVideo()
        {
            SoundPlayer.MuteMusic();
            videoPlayer.clip = videoClip;
            videoPlayer.Play();
            // Hidden again so that a replay does not show the button before the delay has passed.
            skipButton.gameObject.SetActive(false);

            if (isSkippable)
            {
                // The handle is kept so that StopVideo can cancel a pending reveal.
                waitForSkipCoroutine = StartCoroutine(EnableSkipAfterDelayRoutine());
            }
        }

        public void SkipVideo()
        {
            if (!isSkippable)
            {
                Debug.LogWarning($"{typeof(VideoContainer)} is not set to skippable but was tried to skip.");
                return;
            }

            StopVideo();
        }

        private void RaiseVideoDone()
        {
            VideoDone?.Invoke();
            videoPlaybackDone?.Invoke();

            if (disableOnDone)
            {
                // Deactivating runs OnDisable, which removes the end listener until the next
                // enable.
                gameObject.SetActive(false);
            }
        }

        private void VideoPlayerFinished(VideoPlayer player)
        {
            StopVideo();
        }

        private void StopVideo()
        {
            // Both the natural end and a skip arrive here, so the skip button never appears after
            // playback is over.
            if (waitForSkipCoroutine != null)
            {
                StopCoroutine(waitForSkipCoroutine);
                waitForSkipCoroutine = null;
            }
            
            videoPlayer.Stop();
            skipButton.gameObject.SetActive(false);
            SoundPlayer.UnmuteMusic();
            RaiseVideoDone();
        }

        private IEnumerator EnableSkipAfterDelayRoutine()
        {
            // With the default of 1 second, the skip button appears one second after Play.
            yield return new WaitForSeconds(skippableAfterSeconds);
            
            skipButton.gameObject.SetActive(true);
        }

        private void LogError(VideoPlayer videoPlayer, string message)
        {
            Debug.LogWarning("[VideoPlayer] Play Movie Error: " + message);
        }

        private void OnDestroy()
        {
            videoPlayer.errorReceived -= LogError;
            // Music is restored here as well, in case the object is destroyed during playback.
            SoundPlayer.UnmuteMusic();
        }
    }
}
