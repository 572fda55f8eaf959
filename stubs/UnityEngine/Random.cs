// Stand-in for UnityEngine.Random: System.Random seeded from the setting GAME_SEED when set, else from the clock.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng;
        static Random() => Reseed();
        internal static void Reseed() => rng = int.TryParse(Environment.GetEnvironmentVariable("GAME_SEED"), out var s) ? new System.Random(s) : new System.Random();
        public static float value => (float)(rng.Next(0, 16777217) / 16777216.0);
        public static int Range(int min, int max) => min >= max ? min : rng.Next(min, max);
        public static float Range(float min, float max) => min + (max - min) * value;
        public static Vector3 insideUnitSphere
        {
            get { Vector3 v; do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1f); return v; }
        }
    }
}
