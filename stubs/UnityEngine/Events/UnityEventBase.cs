// Stand-in for UnityEngine.Events.UnityEventBase, written for this project from the game's calls.
// Listeners added at run time (AddListener) are not serialized, so Instantiate does not copy them, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized]
        private List<Delegate> _calls = new List<Delegate>();

        private List<Delegate> Calls => _calls ?? (_calls = new List<Delegate>());

        internal void AddCall(Delegate call)
        {
            if (call != null)
                Calls.Add(call);
        }

        internal void RemoveCall(Delegate call)
        {
            if (call != null)
                Calls.RemoveAll(c => c.Equals(call));
        }

        // The calls a scene or prefab wires up (Host.Wire): serialized, so Instantiate points them at the clones.
        private List<PersistentCall> _persistentCalls = new List<PersistentCall>();

        internal void AddPersistentCall(Object target, string methodName) =>
            _persistentCalls.Add(new PersistentCall { target = target, methodName = methodName });

        /// <summary>The listeners as they are when Invoke starts: changes made by a listener apply next time.</summary>
        internal Delegate[] Snapshot()
        {
            var calls = new List<Delegate>();
            foreach (var call in _persistentCalls)
                if (call.target)
                    calls.Add(Delegate.CreateDelegate(ActionType, call.target, call.methodName));
            calls.AddRange(Calls);
            return calls.ToArray();
        }

        private Type ActionType
        {
            get
            {
                var type = GetType();
                while (type.BaseType != typeof(UnityEventBase))
                    type = type.BaseType;
                if (!type.IsGenericType)
                    return typeof(UnityAction);
                var arguments = type.GetGenericArguments();
                var action = arguments.Length == 1 ? typeof(UnityAction<>) : arguments.Length == 2 ? typeof(UnityAction<,>) : typeof(UnityAction<,,>);
                return action.MakeGenericType(arguments);
            }
        }

        [Serializable]
        private class PersistentCall
        {
            public Object target;
            public string methodName;
        }
    }
}
