using Newtonsoft.Json.Linq;
using Talrafen.Inventory;

namespace Talrafen.GameState
{
    /// <summary>
    /// Game state.
    /// </summary>
    public static class GameState
    {
        /// <summary>
        /// The instance.
        /// </summary>
        static IGameState _instance;
        
        /// <summary>
        /// Register the specified instance.
        /// </summary>
        /// <param name="instance">Instance.</param>
        internal static void Register(IGameState instance)
        {
            _instance = instance;
        }

        /// <summary>
        /// Save this instance.
        /// </summary>
        public static string Save()
        {
            return _instance.Save();
        }

        /// <summary>
        /// Restore the specified save.
        /// </summary>
        /// <param name="save">Save.</param>
        public static void Restore(string save, GameStateDatabase lookup)
        {
            _instance.Restore(save, lookup);
            GameStateItemChangeListeners.NotifyAll();
        }

        /// <summary>
        /// Clear this instance.
        /// </summary>
        public static void Clear()
        {
            _instance.Clear();
        }

        /// <summary>
        /// Get the specified variable.
        /// </summary>
        /// <param name="variable">Variable.</param>
        public static int Get(GameStateObject variable)
        {
            return _instance.Get(variable);
        }
    }
}
