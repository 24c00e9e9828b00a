// Stand-in for UnityEngine.MeshRenderer, written for this project from the game's calls.
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
