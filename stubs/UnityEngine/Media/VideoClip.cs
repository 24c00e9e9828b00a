// Stand-in for UnityEngine.Video.VideoClip, written for this project from the game's calls: a clip is its name
// and length; it holds no pictures.
namespace UnityEngine.Video
{
    public sealed class VideoClip : Object
    {
        /// <summary>Stand-in only (Unity loads clips as assets): a clip of the given length in seconds.</summary>
        public VideoClip(string name, double length)
        {
            this.name = name;
            this.length = length;
        }

        /// <summary>Length in seconds (settable in this stand-in).</summary>
        public double length { get; set; }
    }
}
