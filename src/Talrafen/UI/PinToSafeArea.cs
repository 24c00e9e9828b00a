using UnityEngine;

namespace Talrafen.UI
{
    public class PinToSafeArea : MonoBehaviour
    {
        [SerializeField] private bool ignoreXAxis = false;
        [SerializeField] private bool ignoreYAxis = false;
        [SerializeField, Tooltip("Make non-ignored axis of safe area symmetrical")] private bool calcSymmetrical = false;
        private Rect lastSafeArea = new Rect(0, 0, 0, 0);
        private RectTransform parentRectTransform;
        private Vector2 originalOffsetMin;
        private Vector2 originalOffsetMax;

        private void Awake()
        {
            parentRectTransform = transform.parent.GetComponentInParent<RectTransform>();

            RectTransform rect = GetComponent<RectTransform>();
            originalOffsetMin = rect.offsetMin;
            originalOffsetMax = rect.offsetMax;
            CalculateSafeArea();
        }

        void FixedUpdate()
        {
            if (lastSafeArea != Screen.safeArea)
            {
                CalculateSafeArea();
                lastSafeArea = Screen.safeArea;
            }
        }

        /// <summary>
        /// Adjust offset min & max in parent rect space respectively from computed safe area.
        /// </summary>
        private void CalculateSafeArea()
        {
            var safeArea = Screen.safeArea;
            (float left, float right) xOffset = (0.0f, 0.0f);
            (float bot, float top) yOffset = (0.0f, 0.0f);

            if (!ignoreXAxis)
            {
                // scale x axis of safe area from screen to UI space
                float scaleXAxis = parentRectTransform.rect.width / Screen.width;
                xOffset = CalculateSafeAxis(safeArea.xMin, safeArea.xMax, Screen.width, scaleXAxis);
            }

            if (!ignoreYAxis)
            {
                // scale y axis of safe area from screen to UI space
                float scaleYAxis = parentRectTransform.rect.height / Screen.height;
                yOffset = CalculateSafeAxis(safeArea.yMin, safeArea.yMax, Screen.height, scaleYAxis);
            }

            RectTransform rect = GetComponent<RectTransform>();
            rect.offsetMin = new Vector2(xOffset.left, yOffset.bot) + originalOffsetMin;
            rect.offsetMax = new Vector2(xOffset.right, yOffset.top) + originalOffsetMax;
        }

        private (float min, float max) CalculateSafeAxis(float safeRectMin, float safeRectMax, int screenLength, float scaleRatio)
        {
            if (calcSymmetrical)
            {
                // give us the symmetrical length of the non-safe area of the screen
                float forSymmetrical = Mathf.Max(Mathf.Abs(safeRectMin), Mathf.Abs(screenLength - safeRectMax));
                return (forSymmetrical * scaleRatio, -forSymmetrical * scaleRatio);
            }
            // give us the length of the non-safe area of the screen
            return (safeRectMin * scaleRatio, -(screenLength - safeRectMax) * scaleRatio);
        }
    }
}
