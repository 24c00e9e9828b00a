// Stand-in for UnityEngine.Time, written for this project from the game's calls: game time advances only
// with the frames the host runs.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }

        public static float deltaTime { get; private set; }

        public static float timeScale { get; set; } = 1f;

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float fixedTime { get; internal set; }

        public static int frameCount { get; private set; }

        internal static void Advance(float seconds)
        {
            frameCount++;
            deltaTime = seconds;
            time += seconds;
        }

        internal static void Reset()
        {
            time = 0f;
            deltaTime = 0f;
            fixedTime = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }
}
