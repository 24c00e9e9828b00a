// Stand-in for UnityEngine.Application, written for this project from the game's calls: Quit and OpenURL are
// recorded for the host (Host.QuitRequested, Host.OpenedUrls) and printed.
namespace UnityEngine
{
    public static class Application
    {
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
