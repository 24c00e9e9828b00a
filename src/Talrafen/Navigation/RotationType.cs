namespace Talrafen.Navigation
{
	/// <summary>
	/// The way the player is rotated during a movement.
	/// </summary>
	public enum RotationType
	{
		Path,
		PathInverted,
		Fixed
	}
}
