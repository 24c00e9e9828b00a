// Stand-in only (no Unity API): the host's input and screen setters for the engine stand-in, used by the
// example and the tests, never by the game. Presses and releases show in the next frame the host runs.
namespace UnityEngine
{
    public static partial class Host
    {
        /// <summary>Moves the mouse to a screen position in pixels (origin bottom-left).</summary>
        public static void SetMousePosition(Vector2 position) => Input.mousePosition = position;

        /// <summary>Presses a mouse button (0 left, 1 right, 2 middle): down in the next frame, held after.</summary>
        public static void PressMouse(int button = 0) => Input.PressMouse(button);

        /// <summary>Lets go of a mouse button: not held from the next frame; a later press is a new one.</summary>
        public static void ReleaseMouse(int button = 0) => Input.ReleaseMouse(button);

        /// <summary>Presses a key: down in the next frame, again in the next frame after each later press.</summary>
        public static void PressKey(KeyCode key) => Input.PressKey(key);

        /// <summary>A finger touches the screen: Began in the next frame, Stationary after.</summary>
        public static void BeginTouch(int fingerId, Vector2 position) => Input.SetTouch(fingerId, position, TouchPhase.Began);

        /// <summary>A finger moves: Moved (with its deltaPosition) in the next frame, Stationary after.</summary>
        public static void MoveTouch(int fingerId, Vector2 position) => Input.SetTouch(fingerId, position, TouchPhase.Moved);

        /// <summary>A finger lifts at its last position: Ended in the next frame, gone after.</summary>
        public static void EndTouch(int fingerId)
        {
            foreach (var touch in Input.touches)
                if (touch.fingerId == fingerId)
                    Input.SetTouch(fingerId, touch.position, TouchPhase.Ended);
        }

        /// <summary>The screen's size in pixels (default 1920 x 1080).</summary>
        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        /// <summary>The safe area in pixels; the whole screen unless set.</summary>
        public static void SetSafeArea(Rect safeArea) => Screen.safeArea = safeArea;
    }
}
