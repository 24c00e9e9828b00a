// Stand-in for UnityEngine.Material, written for this project from the game's calls: named float properties
// and the main texture, held in memory.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();

        internal Material(string name)
        {
            this.name = name;
        }

        /// <summary>A copy of source, with its properties.</summary>
        public Material(Material source)
        {
            name = source.name;
            _floats = new Dictionary<string, float>(source._floats);
            mainTexture = source.mainTexture;
        }

        public Texture mainTexture { get; set; }

        public void SetFloat(string name, float value) => _floats[name] = value;

        public float GetFloat(string name) => _floats.TryGetValue(name, out var value) ? value : 0f;
    }
}
