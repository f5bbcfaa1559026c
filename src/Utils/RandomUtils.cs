/*
 * Builds a random long in a range from eight random bytes.
 */
using UnityEngine;
using System;

namespace Utils {

	public static class RandomUtils {

		public static long RandomLong(long min, long max, System.Random random = null) {

			if (random == null) {
				// Without a supplied generator, the seed is the rendered frame count, so such
				// calls within one frame give the same value.
				random = new System.Random (Time.renderedFrameCount);
			}

			byte[] buffer = new byte[8];
			random.NextBytes (buffer);
			long result = BitConverter.ToInt64 (buffer, 0);
			// Example: min 10 and max 15 give result % 5 in -4 to 4, which Abs makes 0 to 4, so
			// the result is 10 to 14 and max is excluded.
			return Math.Abs(result % (max - min)) + min;
		}
	}
}
