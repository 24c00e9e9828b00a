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

        public BaseRaycaster module;

        public float distance;

        public int index;

        public int depth;

        public Vector3 worldPosition;

        public Vector3 worldNormal;

        public Vector2 screenPosition;

        public bool isValid => module != null && gameObject != null;

        public void Clear()
        {
            gameObject = null;
            module = null;
            distance = 0f;
            index = 0;
            depth = 0;
            worldPosition = Vector3.zero;
            worldNormal = Vector3.up;
            screenPosition = Vector2.zero;
        }

        public override string ToString() => gameObject == null ? "" : "Name: " + gameObject.name;
    }
}
