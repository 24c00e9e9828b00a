using UnityEngine;
using NodeCanvas.Framework;
using Talrafen.Dialogue;
using Talrafen.Navigation;

namespace Talrafen.Interactions
{
public class OnClickHandler : MonoBehaviour
{
    [SerializeField]
    private OnClickController _controller;

    /// <summary>
    /// Returns true if the click may go on at once; otherwise the click goes on only when the
    /// controller's tree ends with success.
    /// </summary>
    public bool OnClick(Hotspot hotspot)
    {
        var controller = _controller ? _controller : GetComponent<OnClickController>();
        if (!controller)
        {
            return true;
        }

        if (!controller.isRunning)
        {
            controller.StartBehaviour(Graph.UpdateMode.NormalUpdate, (bool success) =>
            {
                if (success)
                {
                    HotspotManager.Clicked(hotspot);
                }
            });
        }
        return false;
    }
}
}
