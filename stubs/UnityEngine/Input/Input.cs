// Stand-in for UnityEngine.Input, written for this project from the game's calls. The host sets the state
// (Host.SetMousePosition, PressMouse, ReleaseMouse, PressKey, BeginTouch, MoveTouch, EndTouch); a press or
// release shows in the next frame the host runs, a mouse button is held from its press to its release, and the
// …Down answers, like the Began, Moved and Ended touch phases, last that one frame. A key press is its Down
// frame alone; pressed again, it shows Down again.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Input
    {
        private class TouchEntry
        {
            public Touch touch;
            public int frame;
        }

        // The frame a press / release takes effect; -1 = never.
        private static readonly int[] s_Mouse = { -1, -1, -1 };
        private static readonly int[] s_MouseRelease = { -1, -1, -1 };
        private static readonly Dictionary<KeyCode, int> s_Keys = new Dictionary<KeyCode, int>();
        private static readonly List<TouchEntry> s_Touches = new List<TouchEntry>();

        static Input()
        {
            Engine.OnReset += Reset;
        }

        private static int NextFrame => Time.frameCount + 1;

        internal static void Reset()
        {
            mousePosition = Vector3.zero;
            for (int i = 0; i < s_Mouse.Length; i++)
                s_Mouse[i] = s_MouseRelease[i] = -1;
            s_Keys.Clear();
            s_Touches.Clear();
        }

        // ---- mouse ----

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButton(int button) => Valid(button) && Held(button, Time.frameCount);

        public static bool GetMouseButtonDown(int button) => Valid(button) && s_Mouse[button] == Time.frameCount;

        private static bool Valid(int button) => button >= 0 && button < s_Mouse.Length;

        private static bool Held(int button, int frame) =>
            s_Mouse[button] >= 0 && frame >= s_Mouse[button] && !(s_MouseRelease[button] >= 0 && frame >= s_MouseRelease[button]);

        internal static void PressMouse(int button)
        {
            if (!Valid(button) || Held(button, NextFrame))
                return;
            s_Mouse[button] = NextFrame;
            s_MouseRelease[button] = -1;
        }

        internal static void ReleaseMouse(int button)
        {
            if (Valid(button) && Held(button, NextFrame))
                s_MouseRelease[button] = NextFrame;
        }

        // ---- keys ----

        public static bool GetKeyDown(KeyCode key) => s_Keys.TryGetValue(key, out var frame) && frame == Time.frameCount;

        internal static void PressKey(KeyCode key)
        {
            s_Keys[key] = NextFrame;
        }

        // ---- touches ----

        /// <summary>The touches of this frame: a Began or Moved touch reads Stationary after its frame, an Ended
        /// one is gone.</summary>
        public static Touch[] touches
        {
            get
            {
                int frame = Time.frameCount;
                s_Touches.RemoveAll(e => frame > e.frame && e.touch.phase == TouchPhase.Ended);
                var result = new List<Touch>();
                foreach (var entry in s_Touches)
                {
                    var touch = entry.touch;
                    if (frame > entry.frame)
                    {
                        touch.phase = TouchPhase.Stationary;
                        touch.deltaPosition = Vector2.zero;
                    }
                    result.Add(touch);
                }
                return result.ToArray();
            }
        }

        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];

        internal static void SetTouch(int fingerId, Vector2 position, TouchPhase phase)
        {
            var entry = s_Touches.FirstOrDefault(e => e.touch.fingerId == fingerId);
            if (entry == null)
            {
                entry = new TouchEntry { touch = new Touch { fingerId = fingerId, position = position, tapCount = 1 } };
                s_Touches.Add(entry);
            }
            var touch = entry.touch;
            touch.deltaPosition = phase == TouchPhase.Began ? Vector2.zero : position - touch.position;
            touch.position = position;
            touch.phase = phase;
            entry.touch = touch;
            entry.frame = NextFrame;
        }
    }
}
