using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Talrafen.GameState
{
    /**
     * Helper that implements common stuff for a full saveable typed lookup
     * <p>Uses Unity GUID to save and restore objects</p>
     */

    public abstract class GameStateProviderDictionary<T, K> : GameStateProvider where T : GameStateObject
    {
        internal static readonly Dictionary<T, K> _dictionary = new Dictionary<T, K>();

        protected GameStateProviderDictionary(string name) : base(name) { }

        protected internal override void Save(JObject jobject)
        {
            var dict = new Dictionary<string, K>();
            foreach (var pair in _dictionary)
            {
                dict.Add(pair.Key.ID, pair.Value);
            }
            jobject[Name] = JObject.FromObject(dict);
        }

        /**
         * Entirely clear the lookup (should only be called in restore)
         */
        protected internal override void Clear()
        {
            _dictionary.Clear();
        }



        /*
         * Restore from save game
         */
        internal virtual void Restore(JObject input, GameStateLookup<T> lookup)
        {
            var token = input[Name];
            if (token == null || !token.HasValues || token.Type != JTokenType.Object)
                return;

            var obj = (JObject) token;

            _dictionary.Clear();
            foreach (var keyValuePair in obj)
            {
                if (keyValuePair.Value == null || keyValuePair.Value.Type == JTokenType.Null) //neccessary guard clause falls man nen alten Spiststand öffnet, bei dem in nem ListDictionary items gens abgelaufen sind
                {
                    continue; 
                }

                RestoreEntry(lookup.Lookup(keyValuePair.Key), keyValuePair.Value.ToObject<K>());
            }
        }

        /**
         * Can be overwritten to capture entries that are not serializable
         */
        protected virtual void RestoreEntry(T key, K value)
        {
            _dictionary.Add(key, value);
        }
    }
}
