/*
 * Static registry of item listeners; Notify first lets quests complete from the new count, then
 * calls each listener with the changed item and its stored State.
 */
using System.Collections.Generic;

namespace Talrafen.GameState
{
    internal static class GameStateItemChangeListeners
    {
        private static readonly List<GameStateItemChangeListener> _itemListeners = new List<GameStateItemChangeListener>();

        internal static void AddListener(GameStateItemChangeListener listener)
        {
            _itemListeners.Add(listener);
        }

        internal static void RemoveListener(GameStateItemChangeListener listener)
        {
            _itemListeners.Remove(listener);
        }

        internal static void Notify(GameStateItem item, GameStateItem.State itemState)
        {
            GameStateQuest.CheckQuestItemState(item, itemState.state);

            // Iterates a copy so listeners may add or remove listeners during their callback.
            var listeners = _itemListeners.ToArray();
            for (var i = 0; i < listeners.Length; ++i)
            {
                listeners[i].OnItemChange(item, itemState);
            }
        }

        /// <summary>
        /// Calls only OnAllItemsChanged and runs no quest check.
        /// </summary>
        internal static void NotifyAll()
        {
            var listeners = _itemListeners.ToArray();
            for (var i = 0; i < listeners.Length; ++i)
            {
                listeners[i].OnAllItemsChanged();
            }
        }
    }
}
