/*
 * Base for interactions that walk the player to the hotspot. OnEnter first runs the optional
 * globalLogic behaviour, then the dialogue of an optional TreeController on the same object, and
 * then hands over to the subclass through OnProceedToEnter. globalLogic is left for subclasses to
 * assign. When the behaviour is started here, the game enters movement state and the rest of the
 * chain waits for its callback.
 */
using NodeCanvas.Framework;
using Talrafen.Dialogue;
using Talrafen.Navigation;
using Talrafen.State;

namespace Talrafen.Interactions
{
public abstract class AbstractInteractionEventMoveable : InteractionEvent
{
    public override bool SkipMoveTo
    {
        get { return false; }
    }

    private TreeController _dialogue;

    protected OnClickController globalLogic;

    protected override void Awake()
    {
        base.Awake();
        _dialogue = GetComponent<TreeController>();
    }

    public sealed override void OnEnter(bool isBackwards, IHotspot previousHotspot)
    {
        base.OnEnter(isBackwards, previousHotspot);
        // A globalLogic that is already running is not restarted, and entry goes on at once.
        if (globalLogic && !globalLogic.isRunning)
        {
            StateManager.SwitchState(MovementState.Instance);
            globalLogic.StartBehaviour(Graph.UpdateMode.NormalUpdate, (bool success) =>
            {
                // A failed behaviour ends the chain, so neither the dialogue nor OnProceedToEnter
                // runs.
                if (success)
                {
                    OnEnterLogic(isBackwards, previousHotspot);
                }
            });
        }
        else
        {
            OnEnterLogic(isBackwards, previousHotspot);
        }
    }
    private void OnEnterLogic(bool isBackwards, IHotspot previousHotspot)
    {
        if (_dialogue)
        {
            // The dialogue's result flag is ignored, so OnProceedToEnter runs however the dialogue
            // ends.
            StateManager.SwitchState(new DialogueState(_dialogue, (bool b) =>
            {
                OnProceedToEnter(isBackwards, previousHotspot);
            }));
        }
        else
        {
            OnProceedToEnter(isBackwards, previousHotspot);
        }
    }
    
    protected abstract void OnProceedToEnter(bool isBackwards, IHotspot previousHotspot);
}
}
