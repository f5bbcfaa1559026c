/*
 * Returns the squared distance between two points.
 */
namespace Utils
{
    using UnityEngine;

    /// <summary>
    /// A static utility class that simplifies some things related to the distance.
    /// </summary>
    public static class DistanceUtils
    {
        /// <summary>
        /// Gets the squared distance between two points.
        /// </summary>
        /// <param name="from">From.</param>
        /// <param name="to">To.</param>
        /// <returns>The squared distance between the two points.</returns>
        public static float GetDistance2(Vector3 from, Vector3 to)
        {
            // Skipping the square root makes this cheaper; compare the result with a squared
            // threshold, so a range of 3 units means comparing with 9.
            return (to - from).sqrMagnitude;
        }
    }
}
