// Stand-in for UnityEngine.Events.UnityEvent<T0>, written for this project from the game's calls.
using System;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => AddCall(call);

        public void RemoveListener(UnityAction<T0> call) => RemoveCall(call);

        public void Invoke(T0 arg0)
        {
            foreach (var call in Snapshot())
                ((UnityAction<T0>)call)(arg0);
        }
    }
}
