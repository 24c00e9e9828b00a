// Stand-in for UnityEngine.KeyCode, written for this project from the game's calls (Unity's values).
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27
    }
}
