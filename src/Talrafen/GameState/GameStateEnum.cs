using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Talrafen.GameState
{
    /// <summary>
    /// Game state enum.
    /// </summary>
    [CreateAssetMenu(menuName="WWW/GameState/Enumeration")]
    public class GameStateEnum : GameStateObject
    {
        /// <summary>
        /// The values.
        /// </summary>
        public string[] Values;

        /// <summary>
        /// To string.
        /// </summary>
        public string ToString(byte value)
        {
            return Values[value];
        }

        /// <summary>
        /// To index.
        /// </summary>
        public byte ToIndex(string value)
        {
            for (byte i = 0; i < Values.Length; i++)
            {
                if (Values[i] == value)
                {
                    return i;
                }
            }
            return 0;
        }

        /// <summary>
        /// Set the specified variable and value.
        /// </summary>
        /// <param name="variable">Variable.</param>
        /// <param name="value">Value.</param>
        public static void Set(GameStateEnum variable, byte value)
        {
            GameStateProviderDictionary<GameStateEnum, byte>._dictionary[variable] = value;
            GameStatePrimitiveChangeListeners.Notify();
        }

        /// <summary>
        /// Get the specified variable.
        /// </summary>
        /// <param name="variable">Variable.</param>
        public static byte Get(GameStateEnum variable)
        {
            byte value;
            if (!GameStateProviderDictionary<GameStateEnum, byte>._dictionary.TryGetValue(variable, out value))
            {
                return 0;
            }
            return value;
        }

        /// <summary>
        /// Save data.
        /// </summary>
        internal class SaveData : GameStateProviderDictionary<GameStateEnum, byte>
        {
            internal SaveData() : base("Enumerations")
            { }
        }
    }
}
