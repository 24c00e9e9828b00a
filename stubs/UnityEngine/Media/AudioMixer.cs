// Stand-in for UnityEngine.Audio.AudioMixer, written for this project from the game's calls: the mixer's
// exposed float parameters (e.g. volumes in dB).
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly HashSet<string> _exposed = new HashSet<string>();
        private readonly Dictionary<string, float> _values = new Dictionary<string, float>();

        /// <summary>Stand-in only (Unity loads mixers as assets): a mixer exposing the given parameters, each
        /// starting at 0 (0 dB). With none given, SetFloat accepts any name.</summary>
        public AudioMixer(params string[] exposedParameters)
        {
            name = "AudioMixer";
            foreach (var parameter in exposedParameters ?? new string[0])
            {
                _exposed.Add(parameter);
                _values[parameter] = 0f;
            }
        }

        /// <summary>Sets an exposed parameter; false when the mixer has no such parameter.</summary>
        public bool SetFloat(string name, float value)
        {
            if (_exposed.Count > 0 && !_exposed.Contains(name))
                return false;
            _values[name] = value;
            return true;
        }

        /// <summary>Reads an exposed parameter; false (value 0) when the mixer has no value for it.</summary>
        public bool GetFloat(string name, out float value) => _values.TryGetValue(name, out value);
    }
}
