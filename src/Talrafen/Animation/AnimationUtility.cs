/*
 * Turns parallel lists of layer names and state names into one array of state names, indexed by
 * the animator's layer order.
 */
using UnityEngine;

namespace Talrafen.Animation
{
    public static class AnimationUtility
    {
        public static string[] CleanupAnimationStates(Animator animator, string[] animationLayers, string[] animationStates)
        {
            // There is one slot per animator layer, preset to empty, so layers with no listed
            // state read as empty strings.
            var states = new string[animator.layerCount];
            for (var k = 0; k < states.Length; k++)
            {
                states[k] = "";
            }

            // Pairs are read up to the shorter array. A name the animator lacks gives -1 and is
            // skipped, and a repeated layer name overwrites the earlier entry.
            for (var k = 0; k < animationLayers.Length && k < animationStates.Length; k++)
            {
                var index = animator.GetLayerIndex(animationLayers[k]);
                if (index >= 0)
                {
                    states[index] = animationStates[k];
                }
            }

            return states;
        }
    }
}
