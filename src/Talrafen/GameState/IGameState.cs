/*
 * Declares the change-listener, save and lookup contracts; GameStateLookup turns a saved ID back
 * into its asset when dictionaries are restored.
 */
using Talrafen.Inventory;


namespace Talrafen.GameState
{
    public interface GameStateChangeListener
    {
        void OnChange();
    }

    public interface IGameState
    {
        string Save();

        void Restore(string save, GameStateDatabase lookup);

        internal void Clear();

        int Get(GameStateObject variable);
    }

    public interface GameStateLookup<T> where T : GameStateObject
    {
        T Lookup(string id);
    }

    public interface GameStateItemChangeListener
    {
        /// <summary>
        /// Receives the State instance stored in the item dictionary.
        /// </summary>
        void OnItemChange(GameStateItem item, GameStateItem.State state);
        void OnAllItemsChanged();
    }
}
