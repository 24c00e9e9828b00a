using UnityEngine;

namespace Talrafen.Navigation
{
	public class DefaultPlayerRotationController : IPlayerRotationController
	{
		/// <summary>
		/// Creates a controller to manage player rotation.
		/// </summary>
		/// <returns>The created controller.</returns>
		public static IPlayerRotationController Create()
		{
			Player.Rotation = new DefaultPlayerRotationController();
			return Player.Rotation;
		}

		/// <summary>
		/// A reference to the controlled player rotation script.
		/// </summary>
		private IPlayerRotation _playerRotation;
		
		/// <summary>
		/// Register the player rotation which should be controlled.
		/// </summary>
		/// <param name="playerRotation">The player rotation.</param>
		public void Register(IPlayerRotation playerRotation)
		{
			_playerRotation = playerRotation;
		}
		
		/// <summary>
		/// Instantly set the player forward facing angle.
		/// </summary>
		/// <param name="target">The target angle.</param>
		public void SetForward(Vector3 target)
		{
			_playerRotation.SetForward(target);
		}

		/// <summary>
		/// Rotate the player forward facing angle smooth towards a target.
		/// </summary>
		/// <param name="target">The target angle.</param>
		public void RotateTowardsForward(Vector3 target)
		{
			_playerRotation.RotateTowardsForward(target);
		}
		
		/// <summary>
		/// Gets the current player forward facing angle.
		/// </summary>
		/// <returns>The player forward.</returns>
		public Vector3 GetForward()
		{
			return _playerRotation.GetForward();
		}
	}
}
