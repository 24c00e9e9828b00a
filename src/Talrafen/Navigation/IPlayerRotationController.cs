using UnityEngine;

namespace Talrafen.Navigation
{
	/// <summary>
	/// Controls the registered player rotation.
	/// </summary>
	public interface IPlayerRotationController
	{
		void Register(IPlayerRotation playerRotation);
		void SetForward(Vector3 target);
		Vector3 GetForward();
	}
}
