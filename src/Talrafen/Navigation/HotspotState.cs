namespace Talrafen.Navigation
{
	/// <summary>
	/// The states a hotspot can be in.
	/// </summary>
	public enum HotspotState
	{
		HIDDEN,
		IDLE,
		SELECTED,
		ACTIVE,
		DESTROY
	}
}
