/*
 * Runs the dialogue of the TreeController on the same object in place, and when it ends sends the
 * player back to the hotspot they came from.
 */
using UnityEngine;
using Talrafen.Dialogue;
using Talrafen.Navigation;
using Talrafen.State;

namespace Talrafen.Interactions
{
public class InteractionEventDialog : AbstractInteractionEventStationary
{
    private TreeController _dialogue;
    private IHotspot _previousHotspot;

    protected override void Awake()
    {
        base.Awake();
        _dialogue = GetComponent<TreeController>();
    }

    public override void OnEnter(bool isBackwards, IHotspot previousHotspot)
    {
        _previousHotspot = previousHotspot;
        StateManager.SwitchState(new DialogueState(_dialogue, OnDialogueFinish));
    }

    private void OnDialogueFinish(bool success)
    {
        // The success flag is ignored, so the return happens however the dialogue ends.
        HotspotManager.TeleportTo(_previousHotspot, true);
    }
}
}
