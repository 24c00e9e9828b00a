// Stand-in for UnityEngine.Resources, written for this project from the game's calls: assets are what the
// host registered under a path; a missing one loads as null, as in Unity.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>A component type loads the component of a prefab registered as its GameObject.</summary>
        public static T Load<T>(string path) where T : Object
        {
            var asset = Load(path);
            return asset is GameObject go && typeof(Component).IsAssignableFrom(typeof(T)) ? go.GetComponent(typeof(T)) as T : asset as T;
        }

        public static Object Load(string path) => path != null && assets.TryGetValue(path, out var asset) && asset ? asset : null;
    }
}
