// Stand-in for Unity's Random: one seedable generator.

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random rng = new System.Random(12345);

        public static void InitState(int seed)
        {
            rng = new System.Random(seed);
        }

        // min inclusive, max exclusive (returns min when max <= min, as Unity does for max == min).
        public static int Range(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            return rng.Next(min, max);
        }

        // both ends inclusive
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        public static float value
        {
            get { return (float)(rng.Next(0, 16777217) / 16777216.0); }
        }
    }
}
