// Stand-in for the game engine (UnityEngine): Random.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_Random = new System.Random();

        public static void InitState(int seed) { s_Random = new System.Random(seed); }

        public static float value { get { return s_Random.Next(0, 16777217) / 16777216f; } }

        public static float Range(float min, float max) { return min + (max - min) * value; }

        public static int Range(int min, int max)
        {
            if (max > min) return s_Random.Next(min, max);
            if (max < min) return min - s_Random.Next(0, min - max);
            return min;
        }
    }
}
