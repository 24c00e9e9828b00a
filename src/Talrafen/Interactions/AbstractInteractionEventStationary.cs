/*
 * Base for interactions that happen in place: it skips the move to the hotspot and reports no save
 * location.
 */
using Talrafen.Navigation;
using Talrafen.State;

namespace Talrafen.Interactions
{
public class AbstractInteractionEventStationary : InteractionEvent
{
    public override bool SkipMoveTo
    {
        get { return true; }
    }

    public override bool IsSaveLocation
    {
        get { return false; }
    }
    
}
}
