// Stand-in for UnityEngine.EventSystems.EventSystem, written for this project from the game's calls.
// RaycastAll does the UI raycast: UI is laid out in screen units here (world space = screen space), so an
// object is hit when the quad of its RectTransform's world corners contains the pointer position.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> s_EventSystems = new List<EventSystem>();

        static EventSystem()
        {
            Engine.OnReset += () =>
            {
                s_EventSystems.Clear();
                current = null;
            };
        }

        /// <summary>The enabled event system (the first one enabled, as in Unity).</summary>
        public static EventSystem current { get; set; }

        /// <summary>The selected object (e.g. the input field that gets keyboard input).</summary>
        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;

        private void OnEnable()
        {
            s_EventSystems.Add(this);
            if (current == null)
                current = this;
        }

        private void OnDisable()
        {
            s_EventSystems.Remove(this);
            if (current == this)
                current = s_EventSystems.Count > 0 ? s_EventSystems[0] : null;
        }

        /// <summary>
        /// Lists the active UI objects under eventData.position, topmost (last in hierarchy order) first.
        /// An object takes raycasts when it has an enabled Graphic with raycastTarget, or an enabled component
        /// that handles pointer events, and no CanvasGroup above it turns blocksRaycasts off.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            var ordered = Engine.SceneRoots().SelectMany(Engine.Hierarchy).ToList();
            var corners = new Vector3[4];
            for (int i = ordered.Count - 1; i >= 0; i--)
            {
                var go = ordered[i];
                if (!go.activeInHierarchy || !(go.transform is RectTransform rectTransform))
                    continue;
                if (!TakesRaycasts(go) || !CanvasGroupsBlockRaycasts(go.transform))
                    continue;
                rectTransform.GetWorldCorners(corners);
                if (!Contains(corners, eventData.position))
                    continue;
                raycastResults.Add(new RaycastResult
                {
                    gameObject = go,
                    distance = 0f,
                    index = raycastResults.Count,
                    depth = Depth(go.transform),
                    screenPosition = eventData.position,
                    worldPosition = new Vector3(eventData.position.x, eventData.position.y, rectTransform.position.z),
                    worldNormal = -Vector3.forward
                });
            }
        }

        private static bool TakesRaycasts(GameObject go)
        {
            foreach (var component in go.GetComponents<Component>())
            {
                if (component is Behaviour behaviour && !behaviour.enabled)
                    continue;
                if (component is Graphic graphic)
                {
                    if (graphic.raycastTarget)
                        return true;
                }
                else if (component is IEventSystemHandler)
                {
                    return true;
                }
            }
            return false;
        }

        private static bool CanvasGroupsBlockRaycasts(Transform transform)
        {
            for (var t = transform; t != null; t = t.parent)
            {
                foreach (var group in t.GetComponents<CanvasGroup>())
                {
                    if (!group.enabled)
                        continue;
                    if (!group.blocksRaycasts)
                        return false;
                    if (group.ignoreParentGroups)
                        return true;
                }
            }
            return true;
        }

        private static int Depth(Transform transform)
        {
            int depth = 0;
            for (var t = transform.parent; t != null; t = t.parent)
                depth++;
            return depth;
        }

        // Inside the convex quad of the corners (either winding), edges included.
        private static bool Contains(Vector3[] corners, Vector2 point)
        {
            bool hasPositive = false;
            bool hasNegative = false;
            for (int i = 0; i < 4; i++)
            {
                var a = corners[i];
                var b = corners[(i + 1) % 4];
                float cross = (b.x - a.x) * (point.y - a.y) - (b.y - a.y) * (point.x - a.x);
                if (cross > 1e-4f)
                    hasPositive = true;
                else if (cross < -1e-4f)
                    hasNegative = true;
            }
            return !(hasPositive && hasNegative);
        }

        public override string ToString() => "EventSystem " + name;
    }
}
