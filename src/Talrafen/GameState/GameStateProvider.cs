/*
 * Base for named providers that read and write a shared JObject, keying each value as provider
 * name, underscore, value name.
 */
using Newtonsoft.Json.Linq;

namespace Talrafen.GameState
{
    public abstract class GameStateProvider
    {
        readonly string _name;
        
        protected string Name => _name;
        
        protected internal abstract void Save(JObject jObject);

        protected GameStateProvider(string name)
        {
            this._name = name;
        }
        
        /// <summary>
        /// A null value writes nothing, so any earlier entry under that key stays.
        /// </summary>
        protected void SaveValue<T>(JObject jObject, string name, T value) where T : class
        {
            if (value == null) return;
            // Provider "Player" saving "hp" writes key "Player_hp", replacing any existing entry.
            jObject[Name + "_" + name] = JToken.FromObject(value);
        }

        protected void SaveValue(JObject jObject, string name, int value)
        {
            jObject[Name + "_" + name] = JToken.FromObject(value);
        }
        
        protected void SaveValue(JObject jObject, string name, bool value)
        {
            jObject[Name + "_" + name] = JToken.FromObject(value);
        }
        
        protected T RestoreValue<T>(JObject jObject, string name)
        {
            var token = jObject[Name+"_"+name];
            // A missing key yields default(T), such as 0 for int or null for string.
            return token != null ? token.Value<T>() : default;
        }

        protected internal abstract void Clear();
    }
}
