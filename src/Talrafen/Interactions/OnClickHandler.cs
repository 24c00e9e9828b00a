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
        if (!_controller)
        {
            return true;
        }

        if (!_controller.isRunning)
        {
            _controller.StartBehaviour(Graph.UpdateMode.NormalUpdate, (bool success) =>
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
