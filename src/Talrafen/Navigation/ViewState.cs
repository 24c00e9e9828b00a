namespace Talrafen.Navigation
{
	/// <summary>
	/// State that shows a view overlay; closing it walks back to the hotspot the view was entered from.
	/// </summary>
	public class ViewState : HotspotUIState
	{
		public ViewState(ModalCanvas overlayPrefab)
			: base(overlayPrefab, () => HotspotManager.MoveTo(HotspotManager.PopHistory(), true))
		{
		}
	}
}
