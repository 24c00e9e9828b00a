/*
 * Base for scene objects that react to clicks but not drags. A press clears the drag flag, a drag
 * start sets it, and a click reaches the subclass's OnClick only while it stays clear.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Talrafen.Input
{
    public abstract class WorldClickable : MonoBehaviour, IPointerDownHandler, IPointerClickHandler, IBeginDragHandler, IDragHandler
    {
        private bool _dragging;

        public abstract void OnClick(PointerEventData eventData);

        public void OnPointerDown(PointerEventData eventData)
        {
            _dragging = false;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (!_dragging) OnClick(eventData);
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            _dragging = true;
        }

        /// <summary>
        /// Left empty, but implementing IDragHandler lets the object receive OnBeginDrag.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
        }
    }
}
