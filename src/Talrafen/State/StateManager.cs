/*
 * Routes state changes through a static instance set in Awake: SwitchState exits the current
 * state, stores the new one, then enters it.
 */
#nullable enable
using UnityEngine;

namespace Talrafen.State
{
    public class StateManager : MonoBehaviour
    {
        private static StateManager? _instance;
        private State? currentState;

        private void Awake()
        {
            _instance = this;
        }

        private void OnDestroy()
        {
            _instance = null;
        }

        public static void SwitchState(State newState)
        {
            var exitingState = _instance.currentState;
            if(exitingState != null)
            {
                exitingState.OnExit();
            }
            _instance.currentState = newState;
            // On the first switch there is no current state, so OnEnter receives null.
            newState.OnEnter(exitingState);
        }
    }
}
