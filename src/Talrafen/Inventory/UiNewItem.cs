using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Talrafen.Inventory
{
    /// <summary>
    /// Shows a picked up item; the continue button hands back to the caller, which closes the canvas.
    /// </summary>
    public class UiNewItem : MonoBehaviour
    {
        [SerializeField] private Image _image;
        [SerializeField] private TextMeshProUGUI _name;
        [SerializeField] private Button _continueButton;

        private Action _onContinue;

        private void Awake()
        {
            _continueButton.onClick.AddListener(OnContinue);
        }

        public void Init(Sprite sprite, string name, Action onContinue)
        {
            _image.sprite = sprite;
            _name.text = name;
            _onContinue = onContinue;
        }

        private void OnContinue()
        {
            // Cleared first, so a second click before the canvas is gone does nothing.
            var onContinue = _onContinue;
            _onContinue = null;
            onContinue?.Invoke();
        }
    }
}
