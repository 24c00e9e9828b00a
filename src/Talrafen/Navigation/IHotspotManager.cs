namespace Talrafen.Navigation
{
	/// <summary>
	/// Keeps track of the hotspots and controls their states.
	/// </summary>
	public interface IHotspotManager
	{
		IHotspot CurrentHotspot { get; }

		void AddHotspot(IHotspot hotspot);
		void RemoveHotspot(IHotspot hotspot);
		void Clicked(IHotspot hotspot);
		void MoveTo(IHotspot hotspot, bool backwards = false);
		void TeleportTo(IHotspot hotspot, bool skipRotation);
		void PushHistory(IHotspot hotspot);
		IHotspot PopHistory();
		void ClearHistory();
		void HideAll();
		void ShowAll();
	}
}
