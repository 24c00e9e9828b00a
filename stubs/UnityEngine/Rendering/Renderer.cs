// Stand-in for UnityEngine.Renderer, written for this project from the game's calls. material gives the
// renderer its own copy of the shared material on first use, as in Unity.
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField]
        private Material m_SharedMaterial;

        private Material _instance;

        public Material material
        {
            get
            {
                if (_instance == null)
                {
                    _instance = m_SharedMaterial != null
                        ? new Material(m_SharedMaterial) { name = m_SharedMaterial.name + " (Instance)" }
                        : new Material("Default-Material (Instance)");
                    m_SharedMaterial = _instance;
                }
                return _instance;
            }
            set
            {
                m_SharedMaterial = value;
                _instance = value;
            }
        }
    }
}
