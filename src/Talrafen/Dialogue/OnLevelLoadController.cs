namespace Talrafen.Dialogue
{
    /// <summary>
    /// The level's global logic, run whenever the player arrives at a move hotspot.
    /// </summary>
    public class OnLevelLoadController : OnClickController
    {
    }
}
