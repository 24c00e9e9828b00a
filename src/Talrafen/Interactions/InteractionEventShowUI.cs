/*
 * Shows a modal canvas in place through a HotspotUIState, and when the window closes, returns the
 * player to the previous hotspot.
 */
using UnityEngine;
using Talrafen.Navigation;
using Talrafen.State;

namespace Talrafen.Interactions
{
public class InteractionEventShowUI : AbstractInteractionEventStationary
{

    [SerializeField] 
    private ModalCanvas _canvasToShow;

    private HotspotUIState _state;
    private IHotspot _previousHotspot;

    protected override void Awake()
    {
        base.Awake();
    }

    public override void OnEnter(bool isBackwards, IHotspot previousHotspot)
    {
        _previousHotspot = previousHotspot;
        // Each entry makes a new state, which replaces the one kept from the last entry.
        _state = new HotspotUIState(_canvasToShow, OnModalWindowClose);
        StateManager.SwitchState(_state);
    }

    private void OnModalWindowClose()
    {
        HotspotManager.TeleportTo(_previousHotspot, true);
    }

    public override void OnExit()
    {
        base.OnExit();
        // _state is set only in OnEnter, so OnExit relies on OnEnter having run first.
        _state.Cleanup();
    }
}
}
