// Stand-in for Unity's Random: one seedable generator for the whole game.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random m_Generator = new System.Random();

        public static void InitState(int seed)
        {
            m_Generator = new System.Random(seed);
        }

        // 0..1, both ends included.
        public static float value
        {
            get { return (float)(m_Generator.Next() / (double)(int.MaxValue - 1)); }
        }

        // min..max, both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // min..max-1; min when max equals min.
        public static int Range(int min, int max)
        {
            if (max > min)
            {
                return m_Generator.Next(min, max);
            }
            if (max == min)
            {
                return min;
            }
            return min - m_Generator.Next(0, min - max);
        }
    }
}
