using UnityEngine;

namespace Talrafen.Navigation
{
	/// <summary>
	/// The rotation of the player in the scene.
	/// </summary>
	public interface IPlayerRotation
	{
		void SetForward(Vector3 target);
		void RotateTowardsForward(Vector3 target);
		Vector3 GetForward();
	}
}
