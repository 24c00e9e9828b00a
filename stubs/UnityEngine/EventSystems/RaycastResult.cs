// Stand-in for UnityEngine.EventSystems.RaycastResult, written for this project from the game's calls.
namespace UnityEngine.EventSystems
{
    public struct RaycastResult
    {
        private GameObject m_GameObject;

        public GameObject gameObject
        {
            get => m_GameObject;
            set => m_GameObject = value;
        }

        public float distance;

        public int index;

        public int depth;

        public Vector3 worldPosition;

        public Vector3 worldNormal;

        public Vector2 screenPosition;

        /// <summary>
        /// Gives only the name, while Unity's ToString also lists module, distance, depth and more.
        /// </summary>
        public override string ToString() => gameObject == null ? "" : "Name: " + gameObject.name;
    }
}
