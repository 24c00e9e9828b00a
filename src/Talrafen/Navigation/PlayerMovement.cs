using BezierSolution;
using UnityEngine;
using UnityEngine.Events;

namespace Talrafen.Navigation
{
	/// <summary>
	/// Script applied to the player which controls movement along a spline.
	/// </summary>
	public class PlayerMovement : MonoBehaviour, IPlayerMovement
	{
		[SerializeField]
		private float _speed = 1f;
		[SerializeField]
		private float _minDuration = 1;
		[SerializeField]
		private float _maxDuration = 5;

		[SerializeField]
		private UnityEvent _escapeEvent;

		// State of movement
		private float _currentProgress;
		private Vector3 _currentOrigin;
		private Vector3 _currentTarget;
		private BezierSpline _currentPath;
		private bool _moving;
		private bool _invertedMovement;
		private float _timeFactor;
		
		// State of rotation
		private RotationType _rotationType;
		private Vector3 _rotationVectorOrigin;
		private Vector3 _rotationVectorTarget;
		
		private void Awake()
		{
			Player.Movement.Register(this);
		}
		

		/// <summary>
		/// Moves towards a target.
		/// </summary>
		/// <param name="target">The position to move to.</param>
		/// <param name="path">Optionally, the path to move along.</param>
		/// <param name="invertedMovement">Allows to set the movement along the path in inverted direction. </param>
		/// <param name="speedFactor">The movement speed multiplier, should to set between 0(slow) and 1(fast).</param>
		/// <param name="rotationType">The way to decide how the player is rotated during movement.</param>
		/// <param name="rotationVector">Optional target for movement rotation type. Needed for fixed type.</param>
		public void MoveTo(Vector3 target, BezierSpline path = null, bool invertedMovement = false, float speedFactor = 1f, RotationType rotationType = RotationType.Path, Vector3 rotationVector = default)
		{
			_currentProgress = 0;
			_currentTarget = target;
			_currentOrigin = transform.position;
			_currentPath = path;
			_invertedMovement = invertedMovement;

			var distanceFactor = 1/(path == null ? (transform.position - target).magnitude : path.Length);
			_timeFactor = Mathf.Max(Mathf.Min(speedFactor * _speed * distanceFactor, 1/_minDuration), 1/_maxDuration);

			_rotationType = rotationType;
			_rotationVectorOrigin = Player.Rotation.GetForward();
			_rotationVectorTarget = rotationVector;

			_moving = true;
		}

		private void StopMoving()
		{
			_moving = false;
			Player.Movement.OnFinish();
		}

		/// <summary>
		/// The player gets instantly set to the specified position.
		/// </summary>
		/// <param name="target">The target position.</param>
		/// <param name="rotationVector">Optional vector to rotate the player towards.</param>
		public void TeleportTo(Vector3 target, Vector3 rotationVector = default)
		{
			transform.position = target;
			if (rotationVector.sqrMagnitude > 0)
				Player.Rotation.SetForward(rotationVector);
		}

		/// <summary>
		/// Get the current player position.
		/// </summary>
		/// <returns>The current player position.</returns>
		public Vector3 GetPosition()
		{
			return transform.position;
		}

		private void Update()
		{
			// Press [Esc] to cancel any currently ongoing event (development feature)
			if (UnityEngine.Input.GetKeyDown(KeyCode.Escape)) {
				_escapeEvent?.Invoke();
			}
			
			// move along spline
			if (!_moving)
				return;
			_currentProgress += Time.deltaTime * _timeFactor;
			
			if (_currentProgress >= 1) {
				transform.position = _currentTarget;
				StopMoving();
				return;
			}

			var progress = Mathf.Pow(_currentProgress, 2);
			var progressEased = progress / (progress + Mathf.Pow(1 - progress, 2));

			Vector3 tangent;
			if (_currentPath != null) {
				var position = _invertedMovement ? 1 - progressEased : progressEased;
				transform.position = _currentPath.GetPoint(position);
				tangent = _currentPath.GetTangent(position).normalized * (_invertedMovement ? -1 : 1);
			}
			else {
				transform.position = Vector3.Lerp(_currentOrigin, _currentTarget, progressEased);
				tangent = (_currentTarget - _currentOrigin).normalized;
			}

			switch (_rotationType) {
				case RotationType.Path:
					Player.Rotation.SetForward(Vector3.Slerp(_rotationVectorOrigin, tangent, progressEased));
					break;
				case RotationType.PathInverted:
					Player.Rotation.SetForward(Vector3.Slerp(_rotationVectorOrigin, -tangent, progressEased));
					break;
				case RotationType.Fixed:
					Player.Rotation.SetForward(Vector3.Slerp(_rotationVectorOrigin, _rotationVectorTarget, progressEased));
					break;
			}
		}
	}
}
