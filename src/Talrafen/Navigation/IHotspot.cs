using UnityEngine;

namespace Talrafen.Navigation
{
	/// <summary>
	/// A hotspot as seen by the hotspot manager.
	/// </summary>
	public interface IHotspot
	{
		bool SkipMoveTo { get; }
		string SaveID { get; }
		Vector3 Position { get; }
		Quaternion Rotation { get; }
		HotspotNeighbors Neighbors { get; }

		void SetState(HotspotState state);
		void Enter(bool isBackwards, IHotspot previousHotspot);
		void Exit();
	}
}
