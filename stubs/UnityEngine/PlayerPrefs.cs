// Stand-in for Unity's PlayerPrefs (UnityEngine), written for this project's scripts: integers kept
// in memory for the run (World.Reset clears them).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        internal static void Clear()
        {
            ints.Clear();
        }
    }
}
