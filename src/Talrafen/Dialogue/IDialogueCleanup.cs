namespace Talrafen.Dialogue
{
    /// <summary>
    /// Something a dialogue changed that must be undone when its tree stops.
    /// </summary>
    public interface IDialogueCleanup
    {
        void Cleanup();
    }
}
