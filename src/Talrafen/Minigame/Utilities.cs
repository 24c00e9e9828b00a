using UnityEngine;

namespace Talrafen.Minigame
{
    /// <summary>
    /// A collection of mostly minigame-specific helpers.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// Create an array with numbers from a certain amount, shuffled.
        /// </summary>
        /// <param name="start">their value</param>
        /// <param name="count">length of the result array</param>
        public static int[] RandomRangeArray(int start, int count)
        {
            //every number "value" is unique in the array
            int[] temp = new int[count];
            for (int i = 0; i < count; i++)
            {
                temp[i] = start + i;
            }
            //Fisher-Yates algorithm - O(N)
            for (int i = 0; i < temp.Length; i++)
            {
                int aux = temp[i];
                int randomIndex = Random.Range(i, temp.Length);
                temp[i] = temp[randomIndex];
                temp[randomIndex] = aux;
            }

            return temp;
        }
    }
}
