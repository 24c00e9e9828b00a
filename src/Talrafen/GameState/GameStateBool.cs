using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Talrafen.GameState
{
	/// <summary>
	/// Game state bool.
	/// </summary>
	[CreateAssetMenu(menuName="WWW/GameState/Bool")]
    public class GameStateBool : GameStateObject
    {
		/// <summary>
		/// Get the specified variable.
		/// </summary>
		/// <param name="variable">Variable.</param>
		public static bool Get(GameStateBool variable)
		{
			bool value;
			return (GameStateProviderDictionary<GameStateBool, bool>._dictionary.TryGetValue(variable, out value) && value);
		}

		/// <summary>
		/// Set the specified variable with the specified value.
		/// </summary>
		/// <param name="variable">Variable.</param>
		/// <param name="value">If set to <c>true</c> value.</param>
		public static void Set(GameStateBool variable, bool value)
		{
			GameStateProviderDictionary<GameStateBool, bool>._dictionary[variable] = value;
			GameStatePrimitiveChangeListeners.Notify();
        }

		/// <summary>
		/// Save data.
		/// </summary>
		internal class SaveData : GameStateProviderDictionary<GameStateBool, bool>
		{
			internal SaveData() : base("Bools")
			{ }
		}
	}
}
