/*
 * Moves the main camera to the target's world position and rotation, and remembers the camera's
 * previous local position and rotation so Cleanup can put them back. OnExecute registers the task
 * with the owning Tree before moving the camera, so the Tree can call Cleanup later. The action
 * ends with success on every path, even when the target or the camera is missing.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Talrafen.Dialogue
{
    public class SetCameraToTask : ActionTask, IDialogueCleanup
    {
        public BBParameter<Transform> target;
        Vector3 _previousPosition;
        Quaternion _previousRotation;
        private Camera _camera;

        protected override void OnExecute()
        {
            // A missing target returns before registering, so this run adds no Cleanup for the
            // Tree to call.
            if (target.value == null)
            {
                Debug.LogWarning("Camera target missing.");
                EndAction(true);
                return;
            }

            ((Tree)ownerSystem).RegisterCleanup(this);

            _camera = Camera.main;
            // Unity's bool conversion is false when there is no main camera, so nothing is saved
            // and Cleanup does nothing.
            if (_camera)
            {
                _previousPosition = _camera.transform.localPosition;
                _previousRotation = _camera.transform.localRotation;
                _camera.transform.position = target.value.position;
                _camera.transform.rotation = target.value.rotation;
            }
            EndAction(true);
        }

        public void Cleanup()
        {
            if (_camera)
            {
                _camera.transform.localPosition = _previousPosition;
                _camera.transform.localRotation = _previousRotation;
            }
        }
    }
}
