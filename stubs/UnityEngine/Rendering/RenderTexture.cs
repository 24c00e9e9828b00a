// Stand-in for UnityEngine.RenderTexture, written for this project from the game's calls: size and depth;
// there is no GPU memory to create or release.
namespace UnityEngine
{
    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
        }

        public int depth { get; set; }

        public bool Create() => true;

        public void Release()
        {
        }
    }
}
