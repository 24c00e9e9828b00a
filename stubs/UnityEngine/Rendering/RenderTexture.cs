// Stand-in for UnityEngine.RenderTexture, written for this project from the game's calls: size, depth and
// whether it has been created (Create) or released (Release).
namespace UnityEngine
{
    public class RenderTexture : Texture
    {
        private bool _created;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
        }

        public int depth { get; set; }

        public bool Create()
        {
            _created = true;
            return true;
        }

        public void Release() => _created = false;

        public bool IsCreated() => _created;
    }
}
