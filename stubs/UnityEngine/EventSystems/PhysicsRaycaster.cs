// Stand-in for UnityEngine.EventSystems.PhysicsRaycaster, written for this project from the game's calls.
// It holds the layers it reports (eventMask) and its enabled state; this stand-in has no physics scene.
namespace UnityEngine.EventSystems
{
    [RequireComponent(typeof(Camera))]
    public class PhysicsRaycaster : BaseRaycaster
    {
        [SerializeField]
        private LayerMask m_EventMask = -1;

        public LayerMask eventMask
        {
            get => m_EventMask;
            set => m_EventMask = value;
        }
    }
}
