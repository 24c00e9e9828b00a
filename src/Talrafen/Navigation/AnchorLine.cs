/*
 * Each frame, also in edit mode, moves this object under the reference object's local x and z. It
 * then draws the line from height _zPosition up to the reference object's local y, and puts
 * _bottom at _zPosition.
 */
using UnityEngine;

namespace Talrafen.Navigation
{
	/// <summary>
	/// Creates the line between the Hotspot and the ground.
	/// </summary>
	[ExecuteInEditMode]
	public class AnchorLine : MonoBehaviour
	{
		[SerializeField]
		private Transform _referenceObject;
		[SerializeField]
		private LineRenderer _line;
		[SerializeField]
		private Transform _bottom;
		[SerializeField]
		private float _zPosition;

		private Vector3 _currentPosition;

		private void Update()
		{
			if (_referenceObject == null)
				return;
			if (_line == null || _line.positionCount < 1)
				return;
			if (_bottom == null)
				return;

			var x = _referenceObject.localPosition.x;
			var z = _referenceObject.localPosition.z;
			var y = _referenceObject.localPosition.y;
			var zPos = _zPosition;

			transform.localPosition = new Vector3(x, 0f, z);
			_line.SetPosition(0, new Vector3(0f, zPos, 0f));
			// With a single point this writes index 0 again, so that point takes the reference
			// height.
			_line.SetPosition(_line.positionCount - 1, new Vector3(0f, y, 0f));
			_bottom.localPosition = new Vector3(0f, zPos, 0f);
		}
	}
}
