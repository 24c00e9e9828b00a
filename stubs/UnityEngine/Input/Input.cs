// Stand-in for UnityEngine.Input, written for this project from the game's calls. The host sets the state
// (Host.SetMousePosition, PressMouse, ReleaseMouse, PressKey, ReleaseKey, BeginTouch, MoveTouch, EndTouch);
// a press or release shows in the next frame the host runs, and the …Down / …Up answers, like the Began,
// Moved and Ended touch phases, last that one frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Input
    {
        // The frame a press / release takes effect; -1 = never.
        private struct Presses
        {
            public int press;
            public int release;

            public bool HeldAt(int frame) => press >= 0 && frame >= press && !(release >= press && frame >= release);
        }

        private class TouchEntry
        {
            public Touch touch;
            public int frame;
        }

        private static readonly Presses[] s_Mouse = NewMouse();
        private static readonly Dictionary<KeyCode, Presses> s_Keys = new Dictionary<KeyCode, Presses>();
        private static readonly List<TouchEntry> s_Touches = new List<TouchEntry>();

        static Input()
        {
            Engine.OnReset += Reset;
        }

        private static Presses[] NewMouse() => Enumerable.Range(0, 3).Select(_ => new Presses { press = -1, release = -1 }).ToArray();

        private static int NextFrame => Time.frameCount + 1;

        internal static void Reset()
        {
            mousePosition = Vector3.zero;
            for (int i = 0; i < s_Mouse.Length; i++)
                s_Mouse[i] = new Presses { press = -1, release = -1 };
            s_Keys.Clear();
            s_Touches.Clear();
        }

        // ---- mouse ----

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButton(int button) => Valid(button) && s_Mouse[button].HeldAt(Time.frameCount);

        public static bool GetMouseButtonDown(int button) => Valid(button) && s_Mouse[button].press == Time.frameCount;

        public static bool GetMouseButtonUp(int button) => Valid(button) && s_Mouse[button].release == Time.frameCount;

        private static bool Valid(int button) => button >= 0 && button < s_Mouse.Length;

        internal static void PressMouse(int button)
        {
            if (!Valid(button) || s_Mouse[button].HeldAt(NextFrame))
                return;
            s_Mouse[button].press = NextFrame;
        }

        internal static void ReleaseMouse(int button)
        {
            if (!Valid(button) || !s_Mouse[button].HeldAt(NextFrame))
                return;
            s_Mouse[button].release = NextFrame;
        }

        // ---- keys ----

        public static bool GetKey(KeyCode key) => s_Keys.TryGetValue(key, out var k) && k.HeldAt(Time.frameCount);

        public static bool GetKeyDown(KeyCode key) => s_Keys.TryGetValue(key, out var k) && k.press == Time.frameCount;

        public static bool GetKeyUp(KeyCode key) => s_Keys.TryGetValue(key, out var k) && k.release == Time.frameCount;

        internal static void PressKey(KeyCode key)
        {
            var k = s_Keys.TryGetValue(key, out var found) ? found : new Presses { press = -1, release = -1 };
            if (k.HeldAt(NextFrame))
                return;
            k.press = NextFrame;
            s_Keys[key] = k;
        }

        internal static void ReleaseKey(KeyCode key)
        {
            if (!s_Keys.TryGetValue(key, out var k) || !k.HeldAt(NextFrame))
                return;
            k.release = NextFrame;
            s_Keys[key] = k;
        }

        // ---- touches ----

        /// <summary>The touches of this frame: a Began or Moved touch reads Stationary after its frame, an Ended
        /// or Canceled one is gone.</summary>
        public static Touch[] touches
        {
            get
            {
                int frame = Time.frameCount;
                s_Touches.RemoveAll(e => frame > e.frame && (e.touch.phase == TouchPhase.Ended || e.touch.phase == TouchPhase.Canceled));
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

        internal static void SetTouches(Touch[] touches)
        {
            s_Touches.Clear();
            foreach (var touch in touches ?? new Touch[0])
                s_Touches.Add(new TouchEntry { touch = touch, frame = NextFrame });
        }
    }
}
