// Stand-in for UnityEngine.Events.UnityEvent, written for this project from the game's calls.
using System;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => AddCall(call);

        public void Invoke()
        {
            foreach (var call in Snapshot())
                ((UnityAction)call)();
        }
    }
}
