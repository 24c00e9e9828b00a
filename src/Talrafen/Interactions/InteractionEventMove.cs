/*
 * Movement interaction that counts as a save location. It takes the scene's OnLevelLoadController
 * as globalLogic, so the base runs that behaviour before each entry.
 */
using Talrafen.Dialogue;
using Talrafen.Navigation;
using Talrafen.Savegame;
using Talrafen.State;

namespace Talrafen.Interactions
{
public class InteractionEventMove : AbstractInteractionEventMoveable
{
    public override bool IsSaveLocation
    {
        get { return true; }
    }
    
    protected override void Awake()
    {
        base.Awake();
        var global = FindObjectOfType<OnLevelLoadController>();
        // Without such a controller, globalLogic stays unset and entry goes straight to the
        // dialogue or OnProceedToEnter.
        if (global != null)
        {
            globalLogic = global;
        }
    }

    public override void OnExit()
    {
        MovementState.Instance.OnExitHotspot();
    }

    protected override void OnProceedToEnter(bool isBackwards, IHotspot previousHotspot)
    {
        // Arriving here clears the hotspot history, puts the game in movement state and then
        // saves.
        HotspotManager.ClearHistory();
        StateManager.SwitchState(MovementState.Instance);
        SaveGame.Save();
    }
}
}
