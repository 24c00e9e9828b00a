// Stand-in for UnityEngine.LayerMask, written for this project from the game's calls. The layer names are
// Unity's built-in layers plus the game's own, as its project settings define them.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        // Layer table (Tags and Layers project setting): Unity's built-in layers 0-5 and the game's layer 8.
        private static readonly Dictionary<int, string> s_Layers = new Dictionary<int, string>
        {
            { 0, "Default" },
            { 1, "TransparentFX" },
            { 2, "Ignore Raycast" },
            { 4, "Water" },
            { 5, "UI" },
            { 8, "Hotspot" }
        };

        private int m_Mask;

        public static implicit operator int(LayerMask mask) => mask.m_Mask;

        public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };

        /// <summary>The index of a named layer, or -1.</summary>
        public static int NameToLayer(string layerName)
        {
            foreach (var pair in s_Layers)
                if (pair.Value == layerName)
                    return pair.Key;
            return -1;
        }
    }
}
