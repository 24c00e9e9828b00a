using System;
using UnityEngine;

namespace Talrafen.Navigation
{
	public class DefaultPlayerMovementController : IPlayerMovementController
	{
		/// <summary>
		/// Creates a controller to manage player movement.
		/// </summary>
		/// <returns>The created controller.</returns>
		public static IPlayerMovementController Create()
		{
			Player.Movement = new DefaultPlayerMovementController();
			return Player.Movement;
		}
		
		/// <summary>
		/// A reference to the controlled player movement script.
		/// </summary>
		private IPlayerMovement _playerMovement;
		
		/// <summary>
		/// Register the player movement which should be controlled.
		/// </summary>
		/// <param name="playerMovement">The player movement.</param>
		public void Register(IPlayerMovement playerMovement)
		{
			_playerMovement = playerMovement;
		}
		
		/// <summary>
		/// An action to call once the movement has finished.
		/// </summary>
		private Action _onFinish;
		
		/// <summary>
		/// Moves the player straight towards a position.
		/// </summary>
		/// <param name="vector">The position to move to.</param>
		/// <param name="speedFactor">The movement speed multiplier, should to set between 0(slow) and 1(fast).</param>
		/// <param name="rotationType">The way to decide how the player is rotated during movement.</param>
		/// <param name="rotationVector">Optional target for movement rotation type. Needed for fixed type.</param>
		/// <param name="onFinish">Optional action to call when the movement has finished.</param>
		public void MoveTo(Vector3 vector, float speedFactor = 1, RotationType rotationType = RotationType.Path, Vector3 rotationVector = default, Action onFinish = null)
		{
			MoveAlong(vector, null, false, speedFactor, rotationType, rotationVector, onFinish);
		}
		
		/// <summary>
		/// Moves the player along a path to a position.
		/// </summary>
		/// <param name="vector">The target position to move to.</param>
		/// <param name="path">The path to move along.</param>
		/// <param name="invertedMovement">
		/// Allows to invert the path movement direction. The player will start at the end of the spline and will move towards the origin.
		/// </param>
		/// <param name="speedFactor">The movement speed multiplier, should to set between 0(slow) and 1(fast).</param>
		/// <param name="rotationType">The way to decide how the player is rotated during movement.</param>
		/// <param name="rotationVector">Optional target for movement rotation type. Needed for fixed type.</param>
		/// <param name="onFinish">Optional action to call when the movement has finished.</param>
		public void MoveAlong(Vector3 vector, BezierSolution.BezierSpline path, bool invertedMovement = false, float speedFactor = 1, RotationType rotationType = RotationType.Path, Vector3 rotationVector = default, Action onFinish = null)
		{
			_onFinish = onFinish;
			_playerMovement?.MoveTo(vector, path, invertedMovement, speedFactor, rotationType, rotationVector);
		}

		/// <summary>
		/// Forwards the OnFinish event from the player movement to be called by whomever registered the callback in the first place.
		/// Callback: PlayerMovement.MoveTo
		/// </summary>
		public void OnFinish()
		{
			_onFinish?.Invoke();
			_onFinish = null;
		}
		
		/// <summary>
		/// Teleports the player to a position.
		/// </summary>
		/// <param name="vector">The target position.</param>
		/// <param name="rotationVector">The direction the player will be rotated towards. If set to default, the player's rotation will not be altered.</param>
		public void TeleportTo(Vector3 vector, Vector3 rotationVector = default)
		{
			_playerMovement?.TeleportTo(vector, rotationVector);
		}
		
		/// <summary>
		/// Gets the current player position.
		/// </summary>
		/// <returns>The player position.</returns>
		public Vector3 GetPosition()
		{
			return _playerMovement?.GetPosition() ?? Vector3.zero;
		}
	}
}
