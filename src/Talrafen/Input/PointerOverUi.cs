/*
 * Reports whether the mouse is over a UI-layer object by raycasting at its current position
 * through the active EventSystem.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Talrafen.Input
{
    public static class PointerOverUi
    {
        private static readonly int UILayer = LayerMask.NameToLayer("UI");

        public static bool Check()
        {
            var pointerEventData = new PointerEventData(EventSystem.current)
            {
                position = UnityEngine.Input.mousePosition
            };
            var raycastResults = new List<RaycastResult>();

            EventSystem.current.RaycastAll(pointerEventData, raycastResults);

            // Hits from any raycaster count, but only on the layer named "UI", so an empty result
            // list gives false.
            return raycastResults.Exists(a => a.gameObject.layer == UILayer);
        }
    }
}
