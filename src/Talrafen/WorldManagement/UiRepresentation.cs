/*
 * Places a UI element at the screen position of a world point. With border visualization on, it
 * instead pins off-screen or behind-camera targets to the screen edge, rotated to point toward
 * them. The element is active only while the target is placeable, showing and enabled, and any
 * change to these flags re-checks that. Show, enable, emphasis and highlight calls each finish the
 * running tween and reset the scale before they act.
 */
namespace Talrafen.WorldManagement
{
    using DG.Tweening;

    using System;

    using UnityEngine;

    public class UiRepresentation : MonoBehaviour
    {
        private Camera _camera;
        private bool _inFrontOfCamera;
        private bool _showing;
        private bool _enabled;

        /// <summary>
        /// Holds the single animation in progress, which is replaced only after FinishTween.
        /// </summary>
        private Tween tween;

        [SerializeField]
        private bool _borderVisualization;

        /// <summary>
        /// The screen size the cached values below were computed for. They are refreshed only when
        /// this size changes, so a later change to the field of view or rect is not picked up.
        /// </summary>
        private int currentScreenWidth;
        private int currentScreenHeight;

        /// <summary>
        /// Half-angles in degrees; a target beyond either of them falls outside the screen.
        /// </summary>
        private float fovVertical;
        private float fovHorizontal;

        private float screenWidthHalf;
        private float screenHeightHalf;

        private float objectWidthHalf;
        private float objectHeightHalf;

        private void Awake()
        {
            _camera = Camera.main;
        }

        public void UpdatePosition(Vector3 worldPosition)
        {
            Vector3 screenPosition = _camera.WorldToScreenPoint(worldPosition);

            // In border mode, a target that is on screen leaves this flag false and hides the
            // element, so only off-screen targets show. Otherwise the element shows whenever the
            // target is in front of the camera, even if it lies off to the side.
            bool inFrontOfCamera = false;
            if (_borderVisualization)
            {
                if (screenPosition.z < 0 || screenPosition.x < 0 || screenPosition.y < 0 ||
                    screenPosition.x > Screen.width || screenPosition.y > Screen.height)
                {
                    LimitToBorder(worldPosition, ref screenPosition);
                    inFrontOfCamera = true;
                }
            }
            else
            {
                if (screenPosition.z > 0)
                {
                    inFrontOfCamera = true;
                }
            }

            if (inFrontOfCamera)
            {
                // While the element is hidden, its position is left unchanged.
                transform.position = screenPosition;
            }

            _inFrontOfCamera = inFrontOfCamera;
            UpdateVisibility();
        }

        private void LimitToBorder(Vector3 worldPosition, ref Vector3 screenPosition)
        {
            TryUpdateScreenStats();

            // The offset is expressed in the camera's right, up and forward axes to get the angles
            // from the view direction.
            Vector3 worldToCameraVec = worldPosition - _camera.transform.position;
            float dotX = Vector3.Dot(worldToCameraVec, _camera.transform.right);
            float dotY = Vector3.Dot(worldToCameraVec, _camera.transform.up);
            float dotZ = Vector3.Dot(worldToCameraVec, _camera.transform.forward);

            float angleVertical = Mathf.Atan2(dotY, dotZ) * Mathf.Rad2Deg;
            float angleHorizontal = Mathf.Atan2(dotX, dotZ) * Mathf.Rad2Deg;

            // Past the vertical edge, the offset is rotated about the camera's right axis until it
            // lies on the top or bottom edge plane. There the x-to-y ratio times half the screen
            // height is the perspective-correct horizontal pixel offset. For example, if x equals
            // y after the rotation, the element sits half a screen height right of centre.
            if (Mathf.Abs(angleVertical) > fovVertical &&
                Mathf.Abs(angleHorizontal) < 60) // also threshold of horizontal angle to avoid floating to top and bottom corners
            {
                Vector3 localAxisPosition = Quaternion.AngleAxis((fovVertical - Mathf.Abs(angleVertical)) * Mathf.Sign(dotY), -_camera.transform.right) * worldToCameraVec;
                dotX = Vector3.Dot(localAxisPosition, _camera.transform.right);
                dotY = Vector3.Dot(localAxisPosition, _camera.transform.up);

                dotX = Mathf.Clamp((dotX / Mathf.Abs(dotY)) * screenHeightHalf, -screenWidthHalf, screenWidthHalf);
                dotY = screenHeightHalf * Mathf.Sign(dotY);
            }
            else if (Mathf.Abs(angleHorizontal) > fovHorizontal)
            {
                // The horizontal case mirrors this, but it rotates about the world vertical axis
                // rather than the camera's up axis.
                Vector3 localAxisPosition = Quaternion.Euler(0, (fovHorizontal - Mathf.Abs(angleHorizontal)) * Mathf.Sign(dotX), 0) * worldToCameraVec;
                dotX = Vector3.Dot(localAxisPosition, _camera.transform.right);
                dotY = Vector3.Dot(localAxisPosition, _camera.transform.up);

                dotY = Mathf.Clamp((dotY / Mathf.Abs(dotX)) * screenWidthHalf, -screenHeightHalf, screenHeightHalf);
                dotX = screenWidthHalf * Mathf.Sign(dotX);
            }

            // The element's x axis is turned to point from the screen centre toward the edge
            // point: 0° on the right edge, 90° on the top edge.
            transform.rotation = Quaternion.Euler(0, 0, Vector2.SignedAngle(Vector2.right, new Vector2(dotX, dotY)));

            // Converts from centre-based offsets to pixels from the bottom-left corner. Clamping
            // by half the element's size keeps it fully visible; on a 1920-wide screen, an x of
            // 1920 becomes 1920 minus half the width.
            dotX += screenWidthHalf;
            dotY += screenHeightHalf;

            screenPosition.x = Mathf.Clamp(dotX, objectWidthHalf, currentScreenWidth - objectWidthHalf);
            screenPosition.y = Mathf.Clamp(dotY, objectHeightHalf, currentScreenHeight - objectHeightHalf);
        }

        private void TryUpdateScreenStats()
        {
            if (currentScreenHeight != Screen.height || currentScreenWidth != Screen.width)
            {
                // This cast requires the element to have a RectTransform.
                float width = ((RectTransform)transform).rect.width;
                float height = ((RectTransform)transform).rect.height;

                float pixelFactorX = Screen.width * 0.5f;
                float pixelFactorY = Screen.height * 0.5f;

                // This is the pixel distance at which half the screen height spans half the
                // vertical field of view. For 1920×1080 at 60°, the distance is 540/tan 30° ≈ 935,
                // and the horizontal half-angle is atan(960/935) ≈ 45.7°.
                float cameraDistance = pixelFactorY / Mathf.Tan(_camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
                fovVertical = _camera.fieldOfView * 0.5f;
                fovHorizontal = Mathf.Atan2(pixelFactorX, cameraDistance) * Mathf.Rad2Deg;

                screenWidthHalf = pixelFactorX;
                screenHeightHalf = pixelFactorY;

                objectWidthHalf = width * 0.5f;
                objectHeightHalf = height * 0.5f;

                currentScreenHeight = Screen.height;
                currentScreenWidth = Screen.width;
            }
        }

        public void SetShowing(bool value)
        {
            FinishTween();

            _showing = value;
            UpdateVisibility();
        }

        public void SetEnabled(bool value)
        {
            FinishTween();

            _enabled = value;
            UpdateVisibility();
        }

        public void Emphasis(Action onFinish)
        {
            FinishTween();
            // A 0.3 punch over 0.5 seconds; onFinish runs when the punch completes or is cut
            // short.
            tween = transform.DOPunchScale(Vector3.one * 0.30f, 0.5f, 10);
            tween.onComplete += () => { onFinish?.Invoke(); };
        }

        public void Highlight(bool value)
        {
            FinishTween();

            if (value)
            {
                // Loops forever between the current scale and 1.2; passing false only stops any
                // running tween.
                tween = transform.DOScale(Vector3.one * 1.20f, 0.50f).SetLoops(-1, LoopType.Yoyo);
            }
        }

        private void FinishTween()
        {
            if (tween is not { active: true })
            {
                return;
            }

            // Completing with callbacks means an interrupted Emphasis still invokes its onFinish.
            tween.Complete(true);
            // Complete leaves an endless (highlight) tween running.
            tween.Kill();
            // The scale is reset because a killed highlight loop can stop partway through its
            // scaling.
            transform.localScale = Vector3.one;
        }

        private void UpdateVisibility()
        {
            gameObject.SetActive(_inFrontOfCamera && _showing && _enabled);
        }
    }
}
