// Stand-in for UnityEngine.Random (Unity engine), written for this project from the game's calls
// and Unity's public documentation. A seeded System.Random underneath.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly object Gate = new object();
        private static System.Random _rng = new System.Random();

        public static void InitState(int seed)
        {
            lock (Gate) _rng = new System.Random(seed);
        }

        // Between 0 and 1, both inclusive.
        public static float value
        {
            get
            {
                lock (Gate) return (float)(_rng.Next() / (double)(int.MaxValue - 1));
            }
        }

        // Int version: max exclusive; swapped bounds give a value in (max, min].
        public static int Range(int minInclusive, int maxExclusive)
        {
            lock (Gate)
            {
                if (minInclusive < maxExclusive)
                    return (int)(minInclusive + _rng.NextInt64((long)maxExclusive - minInclusive));
                if (minInclusive > maxExclusive)
                    return (int)(minInclusive - _rng.NextInt64((long)minInclusive - maxExclusive));
                return minInclusive;
            }
        }
    }
}
