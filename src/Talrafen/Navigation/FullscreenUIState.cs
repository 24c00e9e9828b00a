using System;
using Talrafen.State;

namespace Talrafen.Navigation
{
	/// <summary>
	/// State that spawns an overlay from a prefab on enter and destroys it when the overlay's close
	/// callback fires, optionally returning to the previous state.
	/// </summary>
	public class FullscreenUIState : State.State
	{
		protected ModalCanvas overlay;
		private readonly ModalCanvas _overlayPrefab;
		private readonly bool _returnToPrevious;
		private State.State _previousState;
		private readonly Action<ModalCanvas> _onEnterAction;
		private readonly Action<ModalCanvas> _onExitAction;

		public FullscreenUIState(ModalCanvas overlayPrefab, bool returnToPrevious, Action<ModalCanvas> onEnter = null, Action<ModalCanvas> onExit = null)
		{
			_overlayPrefab = overlayPrefab;
			_returnToPrevious = returnToPrevious;
			_onEnterAction = onEnter;
			_onExitAction = onExit;
		}

		public void OnEnter(State.State previousState)
		{
			_previousState = previousState;

			overlay = UnityEngine.Object.Instantiate(_overlayPrefab);
			overlay.SetCloseCallback(OnModalCanvasClose);

			_onEnterAction?.Invoke(overlay);
		}

		protected virtual void OnModalCanvasClose()
		{
			if (!overlay)
				return;

			UnityEngine.Object.Destroy(overlay.gameObject);
			overlay = null;

			if (_returnToPrevious && _previousState != null)
				StateManager.SwitchState(_previousState);
		}

		public void OnExit()
		{
			_onExitAction?.Invoke(overlay);
		}
	}
}
