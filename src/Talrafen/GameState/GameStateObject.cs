using UnityEngine;

namespace Talrafen.GameState
{

    /// <summary>
    /// Base for game-state assets; the serialized ID keys their saved entries.
    /// </summary>
    public class GameStateObject : ScriptableObject
    {
        [HideInInspector, SerializeField]
        private string id;
        public string ID => id;
    }

}
