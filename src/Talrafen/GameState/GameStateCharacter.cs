using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Talrafen.GameState
{
	/// <summary>
	/// Game state character.
	/// </summary>
	[CreateAssetMenu(menuName="WWW/GameState/Character")]
    public class GameStateCharacter : GameStateObject
    {
		/// <summary>
		/// Gender type.
		/// </summary>
		public enum GenderType
		{
			MALE,
			FEMALE,
			NONBINARY
		}

		/// <summary>
		/// The gender.
		/// </summary>
        [SerializeField] private GenderType _gender;

        public GenderType Gender => _gender;

        /// <summary>
        /// The name of the character.
        /// </summary>
        [SerializeField]
		[Tooltip("Character name")]
		string characterName;

        public string CharacterName => characterName;

		/// <summary>
		/// The portrait.
		/// </summary>
		[SerializeField] Texture2D portrait;

        public Texture2D Portrait => portrait;

        /// <summary>
		/// The resource string.
		/// </summary>
		[SerializeField] string _resourceString;

        public GameObject Mesh
        {
            get
            {
                return Resources.Load<GameObject>(_resourceString);
            }
        }

        [SerializeField]
        string info;

        public string Info => info;

		/// <summary>
		/// Is the character male.
		/// </summary>
		/// <returns><c>true</c>, if male, <c>false</c> otherwise.</returns>
		public bool IsMale()
        {
            return _gender == GenderType.MALE || _gender == GenderType.NONBINARY;
        }

		/// <summary>
		/// Is the character female.
		/// </summary>
		/// <returns><c>true</c>, if female, <c>false</c> otherwise.</returns>
		public bool IsFemale()
        {
            return _gender == GenderType.FEMALE || _gender == GenderType.NONBINARY;
        }

		/// <summary>
		/// Set the current character to the specified character.
		/// </summary>
		/// <param name="character">Character.</param>
		public static void SetCharacter(GameStateCharacter character)
        {
            SaveData._currentCharacter = character;
        }

		/// <summary>
		/// Current character.
		/// </summary>
        public static GameStateCharacter Character => SaveData._currentCharacter;

        /// <summary>
        /// Save data for the character.
        /// </summary>
        internal class SaveData : GameStateProvider
		{
			internal static GameStateCharacter _currentCharacter;

            public SaveData() : base("Character")
			{ }

			protected internal override void Save(JObject jObject)
			{
				if(_currentCharacter == null)
				{
					return;
				}
				jObject[Name] = JToken.FromObject(_currentCharacter.ID);
			}

			internal void Restore(JObject input, GameStateLookup<GameStateCharacter> lookup)
			{
				_currentCharacter = null;

				var token = input[Name];
				if (token == null || token.Type != JTokenType.String)
				{
					return;
				}
				var value = token.Value<string>();
				if (!string.IsNullOrWhiteSpace(value))
				{
					_currentCharacter = lookup.Lookup(value);
				}
			}

			protected internal override void Clear()
			{
				_currentCharacter = null;
			}
		}
    }
}
