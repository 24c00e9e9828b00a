/*
 * Keeps a saved set of string IDs so that CheckAndSet returns true only the first time an ID
 * arrives.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using System.Linq;

namespace Talrafen.GameState
{
	public static class GameStateOnlyOnce
	{
		internal class SaveData : GameStateProvider
		{
			internal static readonly HashSet<string> _onlyOnce = new HashSet<string>();

			public SaveData() : base("OnlyOnce") { }

			protected internal override void Save(JObject jObject)
			{
				jObject[Name] = JArray.FromObject(_onlyOnce.ToList());
			}

			public void Restore(JObject input)
			{
				var token = input[Name];
				// A missing, empty or non-array token returns early, leaving the current set as it
				// is.
				if (token == null || !token.HasValues || token.Type != JTokenType.Array)
					return;

				var array = (JArray) token;

				_onlyOnce.Clear();

				for (int index = 0; index < array.Count; index++)
				{
					_onlyOnce.Add(array[index].Value<string>());
				}
			}

            protected internal override void Clear()
            {
				_onlyOnce.Clear();
			}
        }

		/// <summary>
		/// Example: the first call with "a" adds it and returns true; later calls return false
		/// until Clear or Restore replaces the set.
		/// </summary>
		public static bool CheckAndSet(string id, string details)
		{
			if (SaveData._onlyOnce.Contains(id))
			{
				return false;
			}

			SaveData._onlyOnce.Add(id);
			return true;
		}
	}

}
