/*
 * Plays a splash video into a screen-sized RenderTexture shown on a RawImage, then loads the Menu
 * scene. The black cover stays enabled until preparation finishes and playback starts. It is
 * enabled again when the video reaches its end.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Talrafen.SceneManagement;

namespace Talrafen.UI
{
    public class SplashVideo : MonoBehaviour
    {
        [SerializeField] private VideoPlayer _videoPlayer;
        [SerializeField] private RawImage _rawImage;
        [SerializeField] private Image _coverBlackEndScreen;
        private RenderTexture _renderTexture;

        void Start()
        {
            // Uses a 16-bit depth buffer; the texture is released and destroyed in OnDestroy.
            _renderTexture = new RenderTexture(Screen.width, Screen.height, 16);
            _renderTexture.Create();
            _rawImage.texture = _renderTexture;
            _videoPlayer.targetTexture = _renderTexture;
            _videoPlayer.prepareCompleted += StartVideo;
            _videoPlayer.loopPointReached += EndVideo;
            // Preparation is asynchronous, and StartVideo runs from prepareCompleted.
            _videoPlayer.Prepare();
        }

        void StartVideo(VideoPlayer vPlayer)
        {
            _videoPlayer.Play();
            _coverBlackEndScreen.enabled = false;
        }

        void EndVideo(VideoPlayer vPlayer)
        {
            _videoPlayer.Pause();
            SceneManagement.SceneManagement.LoadSceneDirect(SceneNames.Menu);
            _coverBlackEndScreen.enabled = true;
        }

        private void OnDestroy()
        {
            if (_renderTexture != null)
            {
                _renderTexture.Release();
                Destroy(_renderTexture);
                _renderTexture = null;
            }
        }
    }
}
