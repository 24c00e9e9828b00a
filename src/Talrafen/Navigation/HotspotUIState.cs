/*
 * A state that instantiates a modal overlay when entered and destroys it on exit, giving the
 * overlay the constructor's callback as its close action.
 */
using System;
using Talrafen.State;

namespace Talrafen.Navigation
{
	/// <summary>
	/// State that show a blocking overlay with a close callback.
	/// </summary>
	public class HotspotUIState : State.State
	{
		private readonly ModalCanvas _overlayPrefab;
		private ModalCanvas _overlay;

		private readonly Action _callback;

		public HotspotUIState(ModalCanvas overlayPrefab, Action callback)
		{
			this._overlayPrefab = overlayPrefab;
			this._callback = callback;
		}

		public void Cleanup()
		{
			// Unity's null check makes Cleanup return without destroying anything when there is no
			// overlay or it is already gone.
			if(!_overlay)
				return;
			UnityEngine.Object.Destroy(_overlay.gameObject);
			_overlay = null;
		}

		public void OnEnter(State.State previousState)
		{
			_overlay = UnityEngine.Object.Instantiate(_overlayPrefab);
			_overlay.SetCloseCallback(_callback);
		}

		public void OnExit()
		{
			Cleanup();
		}
	}
}
