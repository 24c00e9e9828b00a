/*
 * Makes a UI panel follow pointer drags and reports the start and end of each drag to the
 * callbacks passed to Init. It also offers tweens that return the panel to where it was at Start
 * or fly it off horizontally and destroy it. Only one tween is tracked at a time, and it is killed
 * when a new drag begins.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Talrafen.UI
{
    public class FakeNewsDragPanel : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
    {
        private Vector2 lastMousePosition;
        private Vector3 _initialPosition;
        private RectTransform _rectTransform;
        private Tween _tween;
        private Action _onRelease;
        private Action _onDrag;

        private void Awake()
        {
            _rectTransform = GetComponent<RectTransform>();
        }

        private void Start()
        {
            // Captured in Start as a world position, the target ResetPosition returns to.
            _initialPosition = _rectTransform.position;
        }

        public void Init(Action onDrag, Action onRelease)
        {
            _onRelease = onRelease;
            _onDrag = onDrag;
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            // Stops a return or fly-out tween so it does not pull against the drag.
            if (_tween != null && _tween.IsActive())
                _tween.Kill();

            lastMousePosition = eventData.position;
            // Init must run before the first drag; invoking an unset delegate throws.
            _onDrag();
        }

        public void OnDrag(PointerEventData eventData)
        {
            var mousePosition = eventData.position;
            Vector2 offset = mousePosition - lastMousePosition;
            // The screen-space pointer delta is added straight to the world position, frame by
            // frame.
            _rectTransform.position += new Vector3(offset.x, offset.y, 0);
            lastMousePosition = mousePosition;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            _onRelease();
        }
        
        public void DisableDrag()
        {
            // A disabled component no longer receives drag events from the event system.
            enabled = false;
        }

        public void EnableDrag()
        {
            enabled = true;
        }
        
        public void ResetPosition()
        {
            _tween = _rectTransform.DOMove(_initialPosition, 0.2f);
        }
        
        public void FlyOutLeft()
        {
            // The panel moves to world x -500, or 2500 in FlyOutRight, and destroys itself when
            // the tween completes.
            _tween = _rectTransform.DOMoveX(-500, 0.2f).OnComplete(() =>
            {
                Destroy(gameObject);
            });
        }
        
        public void FlyOutRight()
        {
            _tween = _rectTransform.DOMoveX(2500, 0.2f).OnComplete(() =>
            {
                Destroy(gameObject);
            });
        }
    }
}
