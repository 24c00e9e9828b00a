namespace Talrafen.Navigation
{
	/// <summary>
	/// State that shows a view overlay; closing it walks back to the hotspot the view was entered from.
	/// </summary>
	public class ViewState : State.State
	{
		private readonly ModalCanvas _overlayPrefab;
		private ModalCanvas _overlay;

		public ViewState(ModalCanvas overlayPrefab)
		{
			_overlayPrefab = overlayPrefab;
		}

		public void Cleanup()
		{
			if (!_overlay)
				return;
			UnityEngine.Object.Destroy(_overlay.gameObject);
			_overlay = null;
		}

		public void OnEnter(State.State previousState)
		{
			_overlay = UnityEngine.Object.Instantiate(_overlayPrefab);
			_overlay.SetCloseCallback(OnClose);
		}

		private void OnClose()
		{
			HotspotManager.MoveTo(HotspotManager.PopHistory(), true);
		}

		public void OnExit()
		{
			Cleanup();
		}
	}
}
