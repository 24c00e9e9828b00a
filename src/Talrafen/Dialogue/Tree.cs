using System.Collections.Generic;
using NodeCanvas.Framework;

namespace Talrafen.Dialogue
{
    /// <summary>
    /// Dialogue graph. Tasks register what they changed; it is undone once the graph stops.
    /// </summary>
    public class Tree : Graph
    {
        private readonly List<IDialogueCleanup> _cleanups = new List<IDialogueCleanup>();

        public void RegisterCleanup(IDialogueCleanup cleanup)
        {
            _cleanups.Add(cleanup);
        }

        protected override void OnGraphStoped()
        {
            base.OnGraphStoped();

            // Undone in reverse order, so the earliest change restores the original state last.
            var cleanups = _cleanups.ToArray();
            _cleanups.Clear();
            for (int i = cleanups.Length - 1; i >= 0; i--)
            {
                cleanups[i].Cleanup();
            }
        }
    }
}
