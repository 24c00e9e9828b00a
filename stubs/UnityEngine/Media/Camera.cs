// Stand-in for UnityEngine.Camera, written for this project from the game's calls: the main camera and the
// projection maths between world and screen (perspective, over the whole Screen).
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField]
        private float m_FieldOfView = 60f;

        /// <summary>The first enabled camera in the scene tagged "MainCamera" (or whose object is named
        /// "Main Camera"), else null.</summary>
        public static Camera main
        {
            get
            {
                var cameras = FindObjectsOfType<Camera>().Where(c => c.isActiveAndEnabled).ToList();
                return cameras.FirstOrDefault(c => c.gameObject.tag == "MainCamera")
                    ?? cameras.FirstOrDefault(c => c.gameObject.name == "Main Camera");
            }
        }

        /// <summary>The vertical field of view in degrees.</summary>
        public float fieldOfView
        {
            get => m_FieldOfView;
            set => m_FieldOfView = Mathf.Clamp(value, 0.00001f, 179f);
        }

        public int pixelWidth => Screen.width;

        public int pixelHeight => Screen.height;

        public float aspect => pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f;

        // Half the view's height at a distance.
        private float HalfHeight(float distance) => distance * Mathf.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);

        /// <summary>Screen position in pixels (origin bottom-left) of a world point; z is its distance along the
        /// camera's forward axis, negative for a point behind the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var t = transform;
            var offset = position - t.position;
            float x = Vector3.Dot(offset, t.right);
            float y = Vector3.Dot(offset, t.up);
            float z = Vector3.Dot(offset, t.forward);
            float halfHeight = HalfHeight(z);
            float halfWidth = halfHeight * aspect;
            return new Vector3(
                (x / halfWidth + 1f) * 0.5f * pixelWidth,
                (y / halfHeight + 1f) * 0.5f * pixelHeight,
                z);
        }

        /// <summary>The world point at screen position (x, y) in pixels and distance z in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var t = transform;
            float halfHeight = HalfHeight(position.z);
            float halfWidth = halfHeight * aspect;
            float x = (position.x / pixelWidth * 2f - 1f) * halfWidth;
            float y = (position.y / pixelHeight * 2f - 1f) * halfHeight;
            return t.position + t.right * x + t.up * y + t.forward * position.z;
        }
    }
}
