// Stand-in for UnityEngine.Screen, written for this project from the game's calls: a 1920 x 1080 display at
// 96 dpi by default; the host changes it with Host.SetScreen, the game with SetResolution / fullScreen.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Screen
    {
        private const int DisplayWidth = 1920;
        private const int DisplayHeight = 1080;
        private const int DisplayRefreshRate = 60;

        private static Rect? s_SafeArea;

        static Screen()
        {
            Engine.OnReset += Reset;
        }

        internal static void Reset()
        {
            width = DisplayWidth;
            height = DisplayHeight;
            dpi = 96f;
            s_SafeArea = null;
            fullScreenMode = FullScreenMode.FullScreenWindow;
        }

        public static int width { get; internal set; } = DisplayWidth;

        public static int height { get; internal set; } = DisplayHeight;

        public static float dpi { get; internal set; } = 96f;

        /// <summary>The area not covered by notches or rounded corners, in pixels; the whole screen unless the
        /// host set one.</summary>
        public static Rect safeArea
        {
            get => s_SafeArea ?? new Rect(0f, 0f, width, height);
            internal set => s_SafeArea = value;
        }

        /// <summary>The full-screen resolutions the display supports, smallest first.</summary>
        public static Resolution[] resolutions
        {
            get
            {
                var sizes = new List<(int w, int h)> { (1024, 768), (1280, 720), (1366, 768), (1600, 900), (DisplayWidth, DisplayHeight) };
                return sizes.Where(s => s.w <= DisplayWidth && s.h <= DisplayHeight)
                    .SelectMany(s => new[] { 30, DisplayRefreshRate }.Select(r => new Resolution { width = s.w, height = s.h, refreshRate = r }))
                    .ToArray();
            }
        }

        public static FullScreenMode fullScreenMode { get; set; } = FullScreenMode.FullScreenWindow;

        public static bool fullScreen
        {
            get => fullScreenMode != FullScreenMode.Windowed;
            set => fullScreenMode = value ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed;
        }

        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) =>
            SetResolution(width, height, fullscreen ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed, preferredRefreshRate);

        public static void SetResolution(int width, int height, FullScreenMode fullscreenMode, int preferredRefreshRate)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreenMode = fullscreenMode;
        }
    }
}
