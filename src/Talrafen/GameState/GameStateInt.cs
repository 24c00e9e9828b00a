using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Talrafen.GameState
{
	/// <summary>
	/// Game state int.
	/// </summary>
	[CreateAssetMenu(menuName="WWW/GameState/Integer")]
    public class GameStateInt : GameStateObject
    {
		/// <summary>
		/// Set the specified variable and value.
		/// </summary>
		/// <param name="variable">Variable.</param>
		/// <param name="value">Value.</param>
		public static void Set(GameStateInt variable, int value)
		{
			GameStateProviderDictionary<GameStateInt, int>._dictionary[variable] = value;
			GameStatePrimitiveChangeListeners.Notify();
        }

		/// <summary>
		/// Get the specified variable.
		/// </summary>
		/// <param name="variable">Variable.</param>
		public static int Get(GameStateInt variable)
		{
			int value;
			if (!GameStateProviderDictionary<GameStateInt, int>._dictionary.TryGetValue(variable, out value))
			{
				return 0;
			}

			return value;
		}

		/// <summary>
		/// Save data.
		/// </summary>
		public class SaveData : GameStateProviderDictionary<GameStateInt, int>
		{
			public SaveData() : base("Integers")
			{ }
		}
	}
}
