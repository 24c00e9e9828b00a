// Stand-in for UnityEngine.EventSystems.UIBehaviour, written for this project from the game's calls.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
    }
}
