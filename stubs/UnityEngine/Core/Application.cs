// Stand-in for UnityEngine.Application, written for this project from the game's calls: Quit and OpenURL are
// recorded for the host (Host.QuitRequested, Host.OpenedUrls) and printed.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        LinuxPlayer = 13
    }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

        public static bool isMobilePlatform => false;

        public static bool isEditor => false;

        public static bool isPlaying => true;

        public static string version => "1.0";

        public static int targetFrameRate { get; set; } = -1;

        public static void Quit()
        {
            Host.QuitRequested = true;
            System.Console.WriteLine("Application.Quit");
        }

        public static void OpenURL(string url)
        {
            Host.OpenedUrls.Add(url);
            System.Console.WriteLine($"Application.OpenURL {url}");
        }
    }
}
