namespace Talrafen.Navigation
{
	/// <summary>
	/// Custom user interaction handler of a hotspot.
	/// </summary>
	public interface HotspotHandler
	{
		bool SkipMoveTo { get; }
		bool IsSaveLocation { get; }

		/// <summary>
		/// Called when the hotspot is clicked.
		/// </summary>
		/// <returns>Whether the hotspot manager should handle the click.</returns>
		bool OnClick();
		void OnEnter(bool isBackwards, IHotspot previousHotspot);
		void OnExit();
	}
}
