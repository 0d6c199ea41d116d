// Stand-in for the Unity engine: Random, seedable for repeatable runs (plain, runs without Unity).
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random rng = new System.Random();

        public static void InitState(int seed)
        {
            rng = new System.Random(seed);
        }

        // max excluded; min when max <= min.
        public static int Range(int min, int max)
        {
            return max <= min ? min : rng.Next(min, max);
        }

        // max included.
        public static float Range(float min, float max)
        {
            return min + (float)rng.NextDouble() * (max - min);
        }
    }
}
