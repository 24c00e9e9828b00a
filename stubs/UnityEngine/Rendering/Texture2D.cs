// Stand-in for UnityEngine.Texture2D, written for this project from the game's calls: a blank texture of a size.
namespace UnityEngine
{
    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }
}
