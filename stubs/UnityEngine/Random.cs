// Stand-in for Unity's Random (UnityEngine), written for this project's scripts: Range over a
// seeded System.Random (int ranges exclude the top, float ranges include it), value and InitState.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random generator = new System.Random(0);

        /// <summary>Restarts the sequence from the given seed (World.Reset reseeds with 0).</summary>
        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        /// <summary>A float in [0, 1], both ends included.</summary>
        public static float value
        {
            get { return generator.Next(0, 16777217) / 16777216f; }
        }

        /// <summary>A float in [min, max], both ends included.</summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        /// <summary>An int in [min, max): the top is excluded (min itself when they are equal).</summary>
        public static int Range(int min, int max)
        {
            if (min == max)
            {
                return min;
            }
            if (min < max)
            {
                return generator.Next(min, max);
            }
            return generator.Next(max + 1, min + 1);
        }
    }
}
