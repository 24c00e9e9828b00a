// Stand-in for UnityEngine.Sprite, written for this project from the game's calls: a rect of a texture.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        private Sprite()
        {
        }

        public Texture2D texture { get; private set; }

        /// <summary>The sprite's area of the texture, in pixels.</summary>
        public Rect rect { get; private set; }

        public Vector2 pivot { get; private set; }

        public float pixelsPerUnit { get; private set; }

        /// <summary>A sprite of the rect of texture; pivot is relative to the rect (0..1).</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite
            {
                texture = texture,
                rect = rect,
                pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
                pixelsPerUnit = pixelsPerUnit
            };
        }
    }
}
