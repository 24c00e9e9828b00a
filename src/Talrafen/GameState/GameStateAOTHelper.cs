/*
 * When Awake runs, this asks Newtonsoft.Json's AotHelper to keep the listed string-keyed
 * dictionary types and a string list, so ahead-of-time compiled builds still have these generic
 * types for JSON conversion.
 */
using Newtonsoft.Json.Utilities;
using UnityEngine;

namespace Talrafen.GameState
{
    /// <summary>
    /// Game state aot helper.
    /// </summary>
    public class GameStateAOTHelper : MonoBehaviour
    {
        /// <summary>
        /// Awake this instance.
        /// </summary>
	    public void Awake()
    	{
    		AotHelper.EnsureDictionary<string, bool>();
    		AotHelper.EnsureDictionary<string, int>();
            AotHelper.EnsureDictionary<string, byte>();
            AotHelper.EnsureList<string>();
            // Each enum value type is a separate generic instantiation, so each needs its own
            // call.
            AotHelper.EnsureDictionary<string, GameStateItem.State>();
            AotHelper.EnsureDictionary<string, GameStateQuest.Status>();
        }
    }
}
