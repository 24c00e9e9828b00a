// Stand-in for UnityEngine.EventSystems.BaseEventData, written for this project from the game's calls.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }
}
