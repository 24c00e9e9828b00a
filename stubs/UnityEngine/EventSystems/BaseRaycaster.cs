// Stand-in for UnityEngine.EventSystems.BaseRaycaster, written for this project from the game's calls.
namespace UnityEngine.EventSystems
{
    public abstract class BaseRaycaster : UIBehaviour
    {
    }
}
