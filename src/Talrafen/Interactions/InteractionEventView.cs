/*
 * Walks the player to a viewpoint and, after the base chain of global logic and dialogue, shows a
 * canvas through a ViewState.
 */
using UnityEngine;
using Talrafen.Navigation;
using Talrafen.State;

namespace Talrafen.Interactions
{
public class InteractionEventView : AbstractInteractionEventMoveable
{
    public override bool IsSaveLocation
    {
        get { return false; }
    }
    
    [SerializeField] 
    private ModalCanvas _canvasToShow;

    private ViewState _state;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void OnProceedToEnter(bool isBackwards, IHotspot previousHotspot)
    {
        // Only forward entries push the previous hotspot onto the history; a backward entry does
        // not push it again.
        if (!isBackwards)
        {
            HotspotManager.PushHistory(previousHotspot);    
        }
        
        _state = new ViewState(_canvasToShow);
        StateManager.SwitchState(_state);
    }

    public override void OnExit()
    {
        base.OnExit();
        // This cleans up the state made in OnProceedToEnter, which must have run first.
        _state.Cleanup();
    }
}
}
