namespace Talrafen.Navigation
{
	public static class Player
	{
		/// <summary>
		/// Interface to interact with the player movement.
		/// </summary>
		public static IPlayerMovementController Movement { get; internal set; }
		/// <summary>
		/// Interface to interact with the player rotation.
		/// </summary>
		public static IPlayerRotationController Rotation { get; internal set; }
	}
}
