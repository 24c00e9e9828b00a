/*
 * On each click, wraps the assigned modal canvas in a new FullscreenUIState and hands it to
 * StateManager as the current state.
 */
using UnityEngine;
using Talrafen.Navigation;
using Talrafen.State;

namespace Talrafen.UI
{
    public class FullscreenUIButton : MonoBehaviour
    {
        [SerializeField] ModalCanvas _canvasToShow = null;
        Talrafen.State.State _state;

        public void OnClick()
        {
            _state = new FullscreenUIState(_canvasToShow, true, null, null);
            StateManager.SwitchState(_state);
        }
    }
}
