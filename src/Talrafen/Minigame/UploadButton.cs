/*
 * Keeps a button's starting image color and switches between it and a result color, reading both
 * lazily on first use.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Talrafen.Minigame
{
    [RequireComponent(typeof(Button))]
    public class UploadButton : MonoBehaviour
    {
        private Button _btn;
        private Color _originalColor = Color.black;

        private void Init()
        {
            _btn = GetComponent<Button>();
            // Captured on the first call, so the color saved is whatever the image shows at that
            // moment.
            _originalColor = _btn.image.color;
        }

        public void ResetColor()
        {
            if (_btn == null) { Init(); }
            _btn.image.color = _originalColor;
        }
        public void SetColor(Color newColor)
        {
            if(_btn == null) { Init(); }
            _btn.image.color = newColor;
        }
    }
}
