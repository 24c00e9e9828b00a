/*
 * Keeps a bool and mirrors it onto two optional visuals: the on visual shows when it is true, the
 * off visual when it is false. A click goes Toggle, Set, Show and then raises the event, while a
 * direct Set changes value and visuals without raising it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Talrafen.UI
{
    /// <summary>
    /// On/off switch. A click flips it and raises the value event; Set only shows a value.
    /// </summary>
    [RequireComponent(typeof(Button))]
    public class UISlider : MonoBehaviour
    {
        [SerializeField] private GameObject _onVisual;
        [SerializeField] private GameObject _offVisual;
        [SerializeField] private UnityEvent<bool> _onValueChanged;

        private bool _value;

        private void Awake()
        {
            GetComponent<Button>().onClick.AddListener(Toggle);
            // Until Set is called the value is false, so the off visual starts active.
            Show();
        }

        public void Set(bool value)
        {
            _value = value;
            Show();
        }

        private void Toggle()
        {
            Set(!_value);
            _onValueChanged?.Invoke(_value);
        }

        private void Show()
        {
            if (_onVisual)
            {
                _onVisual.SetActive(_value);
            }
            if (_offVisual)
            {
                _offVisual.SetActive(!_value);
            }
        }
    }
}
