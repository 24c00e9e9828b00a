// Stand-in for UnityEngine.EventSystems.ExecuteEvents, written for this project from the game's calls.
// Execute calls the handler on every active and enabled component of the target that implements it.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Only these seven pointer and drag functors exist here. Unity's ExecuteEvents also offers
    /// others, such as pointerEnterHandler, scrollHandler and submitHandler, so code that uses
    /// those does not compile against this stub.
    /// </summary>
    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static T ValidateEventData<T>(BaseEventData data) where T : class
        {
            if (!(data is T valid))
                throw new ArgumentException($"Invalid type: {data.GetType()} passed to event expecting {typeof(T)}");
            return valid;
        }

        private static readonly EventFunction<IPointerDownHandler> s_PointerDownHandler =
            (handler, data) => handler.OnPointerDown(ValidateEventData<PointerEventData>(data));

        private static readonly EventFunction<IPointerUpHandler> s_PointerUpHandler =
            (handler, data) => handler.OnPointerUp(ValidateEventData<PointerEventData>(data));

        private static readonly EventFunction<IPointerClickHandler> s_PointerClickHandler =
            (handler, data) => handler.OnPointerClick(ValidateEventData<PointerEventData>(data));

        private static readonly EventFunction<IBeginDragHandler> s_BeginDragHandler =
            (handler, data) => handler.OnBeginDrag(ValidateEventData<PointerEventData>(data));

        private static readonly EventFunction<IDragHandler> s_DragHandler =
            (handler, data) => handler.OnDrag(ValidateEventData<PointerEventData>(data));

        private static readonly EventFunction<IEndDragHandler> s_EndDragHandler =
            (handler, data) => handler.OnEndDrag(ValidateEventData<PointerEventData>(data));

        private static readonly EventFunction<IDropHandler> s_DropHandler =
            (handler, data) => handler.OnDrop(ValidateEventData<PointerEventData>(data));

        public static EventFunction<IPointerDownHandler> pointerDownHandler => s_PointerDownHandler;

        public static EventFunction<IPointerUpHandler> pointerUpHandler => s_PointerUpHandler;

        public static EventFunction<IPointerClickHandler> pointerClickHandler => s_PointerClickHandler;

        public static EventFunction<IBeginDragHandler> beginDragHandler => s_BeginDragHandler;

        public static EventFunction<IDragHandler> dragHandler => s_DragHandler;

        public static EventFunction<IEndDragHandler> endDragHandler => s_EndDragHandler;

        public static EventFunction<IDropHandler> dropHandler => s_DropHandler;

        /// <summary>Calls functor on each handler of type T on target; true when there was one. A handler's
        /// exception is logged and the others still run, as in Unity.</summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor)
            where T : IEventSystemHandler
        {
            var handlers = GetEventList<T>(target);
            foreach (var handler in handlers)
            {
                try
                {
                    functor(handler, eventData);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            return handlers.Count > 0;
        }

        /// <summary>Executes on the first object, from root up its parents, that handles T; returns that object.</summary>
        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction)
            where T : IEventSystemHandler
        {
            var handlerObject = GetEventHandler<T>(root);
            if (handlerObject != null)
                Execute(handlerObject, eventData, callbackFunction);
            return handlerObject;
        }

        public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler => GetEventList<T>(go).Count > 0;

        /// <summary>The object, root or one of its parents, that would handle T.</summary>
        public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
        {
            if (root == null)
                return null;
            for (var t = root.transform; t != null; t = t.parent)
            {
                if (CanHandleEvent<T>(t.gameObject))
                    return t.gameObject;
            }
            return null;
        }

        private static List<T> GetEventList<T>(GameObject go) where T : IEventSystemHandler
        {
            var results = new List<T>();
            if (go == null || !go.activeInHierarchy)
                return results;
            foreach (var component in go.GetComponents<Component>())
            {
                if (!(component is T handler))
                    continue;
                if (component is Behaviour behaviour && !behaviour.isActiveAndEnabled)
                    continue;
                results.Add(handler);
            }
            return results;
        }
    }
}
