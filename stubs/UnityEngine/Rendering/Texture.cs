// Stand-in for UnityEngine.Texture, written for this project from the game's calls: size only, no pixels.
namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }

        public virtual int height { get; set; }
    }
}
