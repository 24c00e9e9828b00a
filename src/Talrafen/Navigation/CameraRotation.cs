/*
 * Rotates the camera when the player drags a touch or the left mouse button, using a small state
 * machine with the phases Up, Down and Holding. One touch is tracked by finger ID; when no finger
 * is tracked, the mouse path is used. Each Update first advances the phase. On Down it takes a
 * snapshot of the current euler angles, and on Holding it adds the pointer's movement since the
 * last frame, scaled to degrees, to that snapshot. The pointer position is stored at the end of
 * every Update, so the next frame's delta is measured from it.
 */
using System.Linq;
using UnityEngine;

namespace Talrafen.Navigation
{
    public class CameraRotation : MonoBehaviour, IPlayerRotation
    {
        [SerializeField] private float _rotationSpeed = 1.0f;
        [SerializeField] private float _rotationLimit = 80.0f;

        private Vector2 _previousPosition;
        private Vector2 _currentRotation;

        /// <summary>
        /// These are private phases, separate from UnityEngine.TouchPhase, which is why the code
        /// writes the Unity type out in full.
        /// </summary>
        private enum TouchPhase { Down, Holding, Up };

        private TouchPhase currentPhase = TouchPhase.Up;
        /// <summary>
        /// The value -1 means no finger is tracked, so input is read from the mouse instead.
        /// </summary>
        private int fingerId = -1;

        private void Awake()
        {
            Player.Rotation.Register(this);
        }

        private void OnDisable() {
            // The reset means that a drag cut off by disabling does not resume when the component
            // is enabled again.
            currentPhase = TouchPhase.Up;
            fingerId = -1;
        }
        
        private void Update()
        {
            UpdateTouchPhase();

            switch (currentPhase)
            {
                case TouchPhase.Down:
                    // No rotation is applied on the first frame; it only takes the angle snapshot,
                    // and the position baseline is stored at the end of Update.
                    StoreCurrentRotation();
                    break;

                case TouchPhase.Holding:
                    
                    var touchDelta = GetTouchDelta();

                    // With a speed of 1, a dpi of 160 and a height of 800, one pixel of drag gives
                    // 0.2 degrees, which makes the rotation scale with physical finger travel.
                    touchDelta *= _rotationSpeed * Screen.dpi / Screen.height;

                    // A vertical drag changes pitch (the x angle), and a horizontal drag changes
                    // yaw in the opposite direction to the drag.
                    AddToRotation(touchDelta.y, -touchDelta.x);

                    break;

                case TouchPhase.Up:
                default:
                    break;
            }

            // This runs after the delta is used, so the next frame's delta covers only that
            // frame's movement.
            StoreCurrentMousePosition();
        }

        private void UpdateTouchPhase()
        {
            // Touch Up dann auf neue Eingabe abfragen
            if (currentPhase == TouchPhase.Up)
            {
                // When Up, it only looks for a new press and does not read a delta this frame.
                ManageInputDown();
                return;
            }

            // wenn Down oder Holding -> haben wir noch einen gültigen Touch? Hat er noch die selbe ID?
            if (fingerId >= 0)
            {
                UpdateTouchInput();
            }
            else
            {
                UpdateMouseInput();
            }
        }

        private void ManageInputDown()
        {
            // A press that starts over UI is ignored, so it never begins a camera drag.
            if (Input.PointerOverUi.Check())
            {
                return;
            }

            if (UnityEngine.Input.touchCount > 0)
            {
                // Only the first touch can start a drag, and only on the frame it begins.
                if (UnityEngine.Input.GetTouch(0).phase == UnityEngine.TouchPhase.Began)
                {
                    fingerId = UnityEngine.Input.GetTouch(0).fingerId;
                    currentPhase = TouchPhase.Down;
                    return;
                }
            }

            // A mouse press leaves fingerId at -1, which sends later frames to UpdateMouseInput.
            if (UnityEngine.Input.GetMouseButtonDown(0))
            {
                currentPhase = TouchPhase.Down;
            }
        }

        private void UpdateTouchInput()
        {
            // wir übernehmen den Touch state aus der spezifischen Touch ID
            Touch touch = UnityEngine.Input.touches.First(x => x.fingerId == fingerId);
            switch (touch.phase)
            {
                case UnityEngine.TouchPhase.Moved:
                case UnityEngine.TouchPhase.Stationary:
                    // A touch moves from Down to Holding only once it reports Moved or Stationary.
                    if (currentPhase == TouchPhase.Down)
                    {
                        currentPhase = TouchPhase.Holding;
                    }
                    break;
                case UnityEngine.TouchPhase.Ended:
                case UnityEngine.TouchPhase.Canceled:
                    if (currentPhase == TouchPhase.Down || currentPhase == TouchPhase.Holding)
                    {
                        currentPhase = TouchPhase.Up;
                        fingerId = -1;
                    }
                    break;
            }
        }

        private void UpdateMouseInput()
        {
            // For the mouse, Down becomes Holding on the next frame while the button stays held,
            // and becomes Up when it is released.
            currentPhase = UnityEngine.Input.GetMouseButton(0) ? TouchPhase.Holding : TouchPhase.Up;
        }

        private bool GetTouchPosition(out Vector2 pos)
        {
            // A tracked finger takes priority over the mouse.
            if (fingerId >= 0)
            {
                pos = UnityEngine.Input.touches.First(x => x.fingerId == fingerId).position;
                return true;
            }
            else if (UnityEngine.Input.GetMouseButton(0))
            {
                pos = UnityEngine.Input.mousePosition;
                return true;
            }

            pos = Vector2.zero;
            return false;
        }

        private Vector2 GetTouchDelta()
        {
            Vector2 currentTouchPosition;
            if (GetTouchPosition(out currentTouchPosition))
            {
                return currentTouchPosition - _previousPosition;
            }

            Debug.LogWarning("Shouldn't happen! Touch problem");
            return Vector2.zero;
        }

        private void StoreCurrentMousePosition()
        {
            Vector2 currentTouchPosition;
            if (GetTouchPosition(out currentTouchPosition))
            {
                _previousPosition = currentTouchPosition;
            }
        }

        private void StoreCurrentRotation()
        {
            _currentRotation = transform.eulerAngles;
        }

        private void AddToRotation(float x, float y)
        {
            // The drag builds on the stored angles rather than re-reading the transform, so it
            // keeps pitch in its wrapped range.
            Vector2 toAdd = _currentRotation;
            toAdd.x += x;
            toAdd.y += y;

            // Only pitch is clamped; yaw can grow without bound.
            toAdd.x = ClampRotation(toAdd.x);

            transform.rotation = Quaternion.Euler(toAdd.x, toAdd.y, 0);

            _currentRotation = toAdd;
        }

        private float ClampRotation(float currentRotationX)
        {
            while (currentRotationX > 180)
            {
                currentRotationX -= 360;
            }

            // Pitch is wrapped into the range (-180, 180], so a transform value of 350 becomes -10
            // before it is clamped. The clamp uses ±_rotationLimit, widened to include the current
            // pitch, so an angle that is already beyond the limit is not snapped back.
            while (currentRotationX <= -180)
            {
                currentRotationX += 360;
            }

            // ignoriert im Moment alles, was wir von einem Orbit-Cam-Behaviour erwarten würden, weil ich das nicht kann
            currentRotationX = Mathf.Clamp(currentRotationX, Mathf.Min(-_rotationLimit, _currentRotation.x), Mathf.Max(_rotationLimit, _currentRotation.x));
            return currentRotationX;
        }
        
        public void RotateTowardsForward(Vector3 target)
        {
            throw new System.NotSupportedException();
        }

        public void SetForward(Vector3 target)
        {
            // This sets the orientation directly; the next Down re-reads it through
            // StoreCurrentRotation.
            transform.forward = target;
        }

        public Vector3 GetForward()
        {
            return transform.forward;
        }
    }
}
