/*
 * Publishes media browser entry changes: listeners register through the public AddListener and
 * RemoveListener, and code in this assembly calls Notify with the entry and its status.
 */
using System.Collections.Generic;
using Talrafen.Mediabrowser;

namespace Talrafen.GameState
{
    public interface GameStateMediaEntryChangeListener
    {
        void OnMediaBrowserEntry(GameStateMediaBrowser mediaBrowserEntry, GameStateMediaBrowser.Status status);
    }

    public static class GameStateMediaEntryChangeListeners
    {
        private static readonly List<GameStateMediaEntryChangeListener> _listeners = new List<GameStateMediaEntryChangeListener>();

        internal static void Notify(GameStateMediaBrowser variable, GameStateMediaBrowser.Status status)
        {
            // A snapshot of the list, so a listener can unsubscribe inside its own callback
            // without breaking the loop.
            var listeners = _listeners.ToArray();
            for (var i = 0; i < listeners.Length; ++i)
            {
                listeners[i].OnMediaBrowserEntry(variable, status);
            }
        }

        public static void AddListener(GameStateMediaEntryChangeListener listener)
        {
            _listeners.Add(listener);
        }

        public static void RemoveListener(GameStateMediaEntryChangeListener listener)
        {
            _listeners.Remove(listener);
        }
    }
}
