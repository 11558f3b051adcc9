// Stand-in for the game engine (UnityEngine): Random.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random s_Random = new System.Random();

        // Both ends included, as in the engine.
        public static float Range(float min, float max) { return min + (max - min) * (s_Random.Next(0, 16777217) / 16777216f); }

        public static int Range(int min, int max)
        {
            if (max > min) return s_Random.Next(min, max);
            if (max < min) return min - s_Random.Next(0, min - max);
            return min;
        }
    }
}
