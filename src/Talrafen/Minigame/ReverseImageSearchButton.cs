/*
 * Holds a thumbnail image and runs the callback given to Init when OnClick fires; the image's
 * aspect fitter is set from the sprite's width-to-height ratio, e.g. 400 by 200 gives 2.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Talrafen.Minigame
{
    public class ReverseImageSearchButton : MonoBehaviour
    {
        [SerializeField] private Image _image;
        private UnityAction _callback;

        private void Awake()
        {

        }

        public void Init(Sprite sprite, UnityAction callback)
        {
            _image.sprite = sprite;
            _image.GetComponent<AspectRatioFitter>().aspectRatio = sprite.rect.width / sprite.rect.height;
            _callback = callback;
        }

        public void OnClick()
        {
            // Nothing happens if Init was never called.
            _callback?.Invoke();
        }
    }
}
