/*
 * A hotspot name and a scene name live in static fields. The public accessors read and write them,
 * and a save provider named "Aux" passes both to SaveValue under the keys "hotspot" and "scene",
 * reads them back with RestoreValue, and nulls both on Clear.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Talrafen.GameState
{
    public static class GameStateAuxilaryState
    {
        public static void Set(string hotspot, string sceneName)
        {
            SaveData._hotspot = hotspot;
            SaveData._sceneName = sceneName;
        }

        public static string GetHotspot()
        {
            return SaveData._hotspot;
        }
        
        public static string GetSceneName()
        {
            return SaveData._sceneName;
        }

        internal class SaveData : GameStateProvider
        {
            internal static string _hotspot;
            internal static string _sceneName;

            public SaveData() : base("Aux")
            { }

            protected internal override void Save(JObject jObject)
            {
                SaveValue(jObject, "hotspot", _hotspot);
                SaveValue(jObject, "scene", _sceneName);
            }
            
            /// <summary>
            /// Restore does not override a base member, unlike Save and Clear, so it runs only when
            /// something calls it directly with the JSON object.
            /// </summary>
            protected internal void Restore(JObject jObject)
            {
                _hotspot = RestoreValue<string>(jObject, "hotspot");
                _sceneName = RestoreValue<string>(jObject, "scene");
            }

            protected internal override void Clear()
            {
                _hotspot = null;
                _sceneName = null;
            }
        }
    }
}
