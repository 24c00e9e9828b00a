// Stand-in for UnityEngine.PlayerPrefs, written for this project from the game's calls: kept in memory,
// written to a JSON file on Save() and read at first use. The file is PLAYERPREFS_FILE, else
// playerprefs.json in the working folder.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> _values;

        private static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") is string path && path != ""
            ? path
            : Path.Combine(Directory.GetCurrentDirectory(), "playerprefs.json");

        private static Dictionary<string, object> Values
        {
            get
            {
                if (_values != null)
                    return _values;
                _values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                {
                    foreach (var pair in JObject.Parse(File.ReadAllText(FilePath)))
                    {
                        var token = pair.Value;
                        _values[pair.Key] = token.Type switch
                        {
                            JTokenType.Integer => (object)token.Value<int>(),
                            JTokenType.Float => token.Value<float>(),
                            _ => token.Value<string>()
                        };
                    }
                }
                return _values;
            }
        }

        public static void SetInt(string key, int value) => Values[key] = value;

        public static void SetString(string key, string value) => Values[key] = value ?? "";

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;

        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void DeleteKey(string key) => Values.Remove(key);

        public static void DeleteAll() => Values.Clear();

        public static void Save()
        {
            var json = new JObject();
            foreach (var pair in Values)
                json[pair.Key] = JToken.FromObject(pair.Value);
            File.WriteAllText(FilePath, json.ToString());
        }

        internal static void Reset() => _values = new Dictionary<string, object>();
    }
}
