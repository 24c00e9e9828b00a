/*
 * Extends the character animation with a UI camera and 3D image that are shown whenever an
 * animation is requested and hidden on revert. It also adds fixed intro and outro menu animations
 * on layer 0.
 */
using System;
using Talrafen.UI;

namespace Talrafen.Animation
{
    public class WebbyAnimation : CharacterAnimation
    {
        [UnityEngine.SerializeField]
        private UiCamera _camera;
        [UnityEngine.SerializeField]
        private UiImage3d _image;

        protected override void Awake()
        {
            base.Awake();
        }

        public override void Play(string id, int layer, Action onFinish = null, bool randomizeStart = false, bool fade = true)
        {
            base.Play(id, layer, onFinish, randomizeStart, fade);

            // The camera and image are shown even when the base Play rejects the id or layer.
            _camera.SetActive(true);
            _image.SetActive(true);
        }

        public override void Revert(bool randomizeStart, bool fade)
        {
            // The arguments are ignored: every revert here fades and starts at zero. Start's
            // Revert call reaches this override, so the camera and image start hidden.
            base.Revert(false, true);

            _camera.SetActive(false);
            _image.SetActive(false);
        }

        public void Intro(Action onFinish = null)
        {
            // Menu animations run on layer 0, and onFinish fires through the base class's polling
            // in Update.
            Play("IntroMenu", 0, onFinish, false, true);
        }

        public void Outro(Action onFinish = null)
        {
            Play("OutroMenu", 0, onFinish, false, true);
        }
    }
}
