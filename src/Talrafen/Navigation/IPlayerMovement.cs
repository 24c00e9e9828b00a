using BezierSolution;
using UnityEngine;

namespace Talrafen.Navigation
{
	/// <summary>
	/// The movement of the player in the scene.
	/// </summary>
	public interface IPlayerMovement
	{
		void MoveTo(Vector3 target, BezierSpline path = null, bool invertedMovement = false, float speedFactor = 1f, RotationType rotationType = RotationType.Path, Vector3 rotationVector = default);
		void TeleportTo(Vector3 target, Vector3 rotationVector = default);
		Vector3 GetPosition();
	}
}
