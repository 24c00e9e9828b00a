// Stand-in for DOTween (DG.Tweening), written for this project from the game's calls.
using System;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Unclamped interpolation used by the tweeners (Back eases overshoot past 1).</summary>
    internal static class Lerps
    {
        public static float Float(float a, float b, float p)
        {
            return a + (b - a) * p;
        }

        public static float FloatSnapped(float a, float b, float p)
        {
            return (float)Math.Round(Float(a, b, p));
        }

        public static Vector3 Vector(Vector3 a, Vector3 b, float p)
        {
            return new Vector3(a.x + (b.x - a.x) * p, a.y + (b.y - a.y) * p, a.z + (b.z - a.z) * p);
        }

        public static Vector3 VectorSnapped(Vector3 a, Vector3 b, float p)
        {
            Vector3 v = Vector(a, b, p);
            return new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z));
        }

        public static Color Color(Color a, Color b, float p)
        {
            return new Color(a.r + (b.r - a.r) * p, a.g + (b.g - a.g) * p, a.b + (b.b - a.b) * p,
                a.a + (b.a - a.a) * p);
        }

        /// <summary>Euler angles along the shortest way per axis (each axis turns at most 180 degrees).</summary>
        public static Vector3 EulerShortest(Vector3 a, Vector3 b, float p)
        {
            return new Vector3(a.x + ShortestDelta(a.x, b.x) * p, a.y + ShortestDelta(a.y, b.y) * p,
                a.z + ShortestDelta(a.z, b.z) * p);
        }

        private static float ShortestDelta(float from, float to)
        {
            float delta = (to - from) % 360f;
            if (delta > 180f)
                delta -= 360f;
            else if (delta <= -180f)
                delta += 360f;
            return delta;
        }
    }
}
