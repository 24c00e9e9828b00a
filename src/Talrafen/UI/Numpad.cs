/*
 * Relays a pressed button's value to NumpadInput subscribers, and does nothing when none are
 * subscribed.
 */
using System;
using UnityEngine;

namespace Talrafen.UI
{
    public class Numpad : MonoBehaviour
    {
        public event Action<int> NumpadInput;

        public void NumpadButtonPressed(int value)
        {
            NumpadInput?.Invoke(value);
        }
    }
}
