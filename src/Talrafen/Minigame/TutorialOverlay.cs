/*
 * Teaches drag-to-look in a modal. While the left mouse button is held, per-frame mouse movement
 * scaled by the rotation speed and divided by the screen width turns the player's view. On press,
 * the pitch and yaw angles are taken from the player's current forward direction, and pitch is
 * clamped on every move. Horizontal turning adds up, and once the total passes the limit the hint
 * text fades out and the modal closes once. An icon slides back and forth meanwhile.
 */
using DG.Tweening;
using UnityEngine;
using Talrafen.Navigation;

namespace Talrafen.Minigame
{
    public class TutorialOverlay : MonoBehaviour
    {
        [SerializeField] private float _rotationSpeed = 1.0f;
        [SerializeField] private float _rotationLimit = 80.0f;
        [SerializeField] private RectTransform _icon;
        [SerializeField] private CanvasGroup _textContainer;

        private float _screenFactor = 1.0f;

        private Vector2 _previousPosition;

        private bool _rotationStarted = false;

        private float _currentRotationX = 0.0f;
        private float _currentRotationY = 0.0f;

        private Camera _camera;

        [SerializeField] private float _totalRotationLimit = 200.0f;
        private ModalCanvas _modalCanvas;
        private float _totalRotation = 0.0f;
        private bool _finished = false;

        private void Awake()
        {
            _modalCanvas = GetComponent<ModalCanvas>();
            _textContainer.alpha = 0.0f;
        }

        private void Start()
        {
            _camera = Camera.main;
            // Dividing by screen width makes a drag across the full width turn the view by
            // _rotationSpeed degrees on any resolution.
            _screenFactor = 1.0f / Screen.width;

            // Moves the icon from its x to the mirrored -x and back, endlessly.
            _icon.DOLocalMoveX(-_icon.localPosition.x, 2).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutCubic);
            _textContainer.DOFade(1, 0.5f);
        }

        void Update()
        {
            // The press frame only seeds the angles, so the drag continues from where the player
            // is already looking.
            if (UnityEngine.Input.GetMouseButtonDown(0))
            {
                _rotationStarted = true;
                StoreCurrentRotation();
            }
            else if (_rotationStarted && UnityEngine.Input.GetMouseButton(0))
            {
                // mouse movement
                Vector2 offset = GetMouseDelta();

                // account for screen resolution
                offset *= _rotationSpeed * _screenFactor;

                AddToRotation(offset.y, -offset.x);
            }
            else
            {
                _rotationStarted = false;
            }

            // Storing the position every frame, the press frame included, makes the next delta
            // cover just one frame of movement.
            StoreCurrentMousePosition();

            // _finished makes the fade and close start only once.
            if (!_finished && _totalRotation > _totalRotationLimit)
            {
                _textContainer.DOFade(0, 0.5f).OnComplete(_modalCanvas.Close);
                _finished = true;
            }
        }

        private void StoreCurrentMousePosition()
        {
            _previousPosition = UnityEngine.Input.mousePosition;
        }

        private Vector2 GetMouseDelta()
        {
            return ((Vector2)UnityEngine.Input.mousePosition) - _previousPosition;
        }

        private void StoreCurrentRotation()
        {
            var euler = Quaternion.LookRotation(Player.Rotation.GetForward(), Vector3.up).eulerAngles;
            _currentRotationX = euler.x;
            _currentRotationY = euler.y;
        }

        private void AddToRotation(float x, float y)
        {
            // Only yaw counts toward finishing; e.g. with speed 1 on a 1000-pixel-wide screen, a
            // 500-pixel horizontal drag adds 0.5.
            _totalRotation += Mathf.Abs(y);
            
            var currentRotationX = _currentRotationX;
            var currentRotationY = _currentRotationY;

            currentRotationX += x;
            currentRotationY += y;

            currentRotationX = ClampRotation(currentRotationX);

            Player.Rotation.SetForward(Quaternion.Euler(currentRotationX, currentRotationY, 0) * Vector3.forward);

            _currentRotationX = currentRotationX;
            _currentRotationY = currentRotationY;
        }

        /// <summary>
        /// Wraps pitch into (-180, 180], e.g. 350 becomes -10, then clamps it to plus or minus
        /// _rotationLimit, with each bound widened to include the stored pitch.
        /// </summary>
        private float ClampRotation(float currentRotationX)
        {
            // Bring rotationX to -180 < x <= 180 range
            while (currentRotationX > 180)
            {
                currentRotationX -= 360;
            }
            while (currentRotationX <= -180)
            {
                currentRotationX += 360;
            }

            currentRotationX = Mathf.Clamp(
                currentRotationX,
                Mathf.Min(-_rotationLimit, _currentRotationX),
                Mathf.Max(_rotationLimit, _currentRotationX)
            );
            return currentRotationX;
        }
    }
}
