/*
 * Lets the user drag a panel and springs it back afterwards. Each drag event moves the
 * RectTransform by the pointer's screen delta. On release, the registered callback runs first,
 * then a 0.2 second DOTween move returns the panel to its Start position.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Talrafen.UI
{
    public class DecideDragPanel : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
    {
        private Vector2 lastMousePosition;
        private Vector3 _initialPosition;

        private RectTransform _rectTransform;

        private Tween _tween;

        private System.Action _onRelease;

        private void Awake()
        {
            _rectTransform = GetComponent<RectTransform>();
        }

        private void Start()
        {
            _initialPosition = _rectTransform.position;
        }

        public void Init(System.Action onRelease)
        {
            _onRelease = onRelease;
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            // Kills a return tween still running from the last release, so it cannot pull the
            // panel while it is dragged.
            if (_tween != null && _tween.IsActive())
                _tween.Kill();
            
            lastMousePosition = eventData.position;
        }

        public void OnDrag(PointerEventData eventData)
        {
            Vector2 currentMousePosition = eventData.position;
            Vector2 diff = currentMousePosition - lastMousePosition;
            _rectTransform.position += new Vector3(diff.x, diff.y, 0);

            lastMousePosition = currentMousePosition;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            // Runs before the return tween starts, so the callback sees the panel where it was
            // dropped; Init must already have been called.
            _onRelease();
            _tween = _rectTransform.DOMove(_initialPosition, 0.2f);
        }
    }
}
