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

            var size = _itemListeners.Count;
            for (var i = 0; i < size; ++i)
            {
                _itemListeners[i].OnItemChange(item, itemState);
            }
        }

        internal static void NotifyAll()
        {
            var size = _itemListeners.Count;
            for (var i = 0; i < size; ++i)
            {
                _itemListeners[i].OnAllItemsChanged();
            }
        }
    }
}
