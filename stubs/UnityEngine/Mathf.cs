// Stand-in for UnityEngine's Mathf and Random (Unity 4). Random is seeded by Engine.Reset;
// Range(int, int) leaves out the upper bound, Range(float, float) takes both.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = 3.14159274f;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;

        public static float Abs(float f) { return Math.Abs(f); }
        public static float Min(float a, float b) { return a < b ? a : b; }
        public static int Min(int a, int b) { return a < b ? a : b; }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
        public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }

        /// <summary>t is clamped to 0..1.</summary>
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

        /// <summary>Halves go to the even number.</summary>
        public static int RoundToInt(float f) { return (int)Math.Round(f); }

        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
    }

    public static class Random
    {
        internal static System.Random s_rng = new System.Random(0);

        /// <summary>min included, max left out; min when the range is empty.</summary>
        public static int Range(int min, int max) { return min >= max ? min : s_rng.Next(min, max); }

        public static float Range(float min, float max) { return min + (float)s_rng.NextDouble() * (max - min); }
    }
}
