/*
 * Declares the calls that move a registered IPlayerMovement. MoveAlong takes the same path, speed
 * and rotation arguments as IPlayerMovement.MoveTo plus an onFinish action, and OnFinish is a
 * separate member.
 */
using System;
using UnityEngine;

namespace Talrafen.Navigation
{
	/// <summary>
	/// Controls the registered player movement.
	/// </summary>
	public interface IPlayerMovementController
	{
		void Register(IPlayerMovement playerMovement);
		void MoveAlong(Vector3 vector, BezierSolution.BezierSpline path, bool invertedMovement = false, float speedFactor = 1, RotationType rotationType = RotationType.Path, Vector3 rotationVector = default, Action onFinish = null);
		void OnFinish();
		void TeleportTo(Vector3 vector, Vector3 rotationVector = default);
		Vector3 GetPosition();
	}
}
