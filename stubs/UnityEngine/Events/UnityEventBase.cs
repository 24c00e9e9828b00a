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

        /// <summary>The listeners as they are when Invoke starts: changes made by a listener apply next time.</summary>
        internal Delegate[] Snapshot() => Calls.ToArray();

        public void RemoveAllListeners() => Calls.Clear();
    }
}
