/*
 * A navigation state that shows a menu overlay. Entering spawns the overlay and hands it to the
 * optional enter action. Closing the overlay destroys it and switches back to the state that was
 * active before the first entry.
 */
using System;
using Talrafen.State;
using Talrafen.UI;

namespace Talrafen.Navigation
{
    public class WebbyUiState : State.State
    {
        protected WebbyMenu overlay;
        private readonly WebbyMenu _overlayPrefab;
        private State.State _previousState;
        private Action<WebbyMenu> _onEnterAction;
        private Action<WebbyMenu> _onExitAction;

        public WebbyUiState(WebbyMenu overlayPrefab, Action<WebbyMenu> onEnter = null, Action<WebbyMenu> onExit = null)
        {
            _overlayPrefab = overlayPrefab;
            _onEnterAction = onEnter;
            _onExitAction = onExit;
        }

        public void OnEnter(State.State previousState)
        {
            // An existing overlay means the state is already showing, so a repeated entry creates
            // no duplicate and skips the enter action.
            if (overlay != null)
            {
                return;
            }
            
            overlay = UnityEngine.Object.Instantiate(_overlayPrefab);
            overlay.SetCloseCallback(OnModalCanvasClose);

            // Only the first caller is kept, so later entries still return to the original state.
            if (_previousState == null)
            {
                _previousState = previousState;
            }

            _onEnterAction?.Invoke(overlay);
        }

        protected virtual void OnModalCanvasClose()
        {
            if (!overlay)
            {
                return;
            }

            UnityEngine.Object.Destroy(overlay.gameObject);
            overlay = null;
            StateManager.SwitchState(_previousState);
        }

        public void OnExit()
        {
            _onExitAction?.Invoke(overlay);
        }
    }
}
