// Stand-in for UnityEngine.Random (Unity engine): random numbers in ranges, int max exclusive, float max inclusive; the host's reset seeds it, so a session repeats.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_Random = new System.Random();

        internal static void InitState(int seed)
        {
            s_Random = new System.Random(seed);
        }

        public static float Range(float min, float max)
        {
            return min + (float)s_Random.NextDouble() * (max - min);
        }

        public static int Range(int min, int max)
        {
            if (min == max)
                return min;
            if (max > min)
                return s_Random.Next(min, max);
            return max + 1 + s_Random.Next(0, min - max);
        }
    }
}
