// Stand-in for UnityEngine.FullScreenMode, written for this project from the game's calls.
namespace UnityEngine
{
    public enum FullScreenMode
    {
        FullScreenWindow = 1,
        Windowed = 3
    }
}
