/*
 * Reads the first touch for the tap scripts: its position in world units (through the main camera)
 * or in screen pixels, whether it began inside some bounds this frame, and whether it is held
 * there. tapEnabled turns new presses off for every tap at once (the parental lock does so while
 * it is open); touches that are already held still report OnTap.
 */
using UnityEngine;

namespace Utils
{
    public static class TapUtils
    {
        public static bool tapEnabled = true;

        /// <summary>
        /// The first touch in world units, or zero when nothing touches the screen.
        /// </summary>
        public static Vector2 GetWorldTapPosition()
        {
            if (Input.touches.Length == 0)
            {
                return Vector2.zero;
            }

            return Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
        }

        /// <summary>
        /// The first touch in screen pixels, or zero when nothing touches the screen.
        /// </summary>
        public static Vector2 GetUITapPosition()
        {
            if (Input.touches.Length == 0)
            {
                return Vector2.zero;
            }

            return Input.GetTouch(0).position;
        }

        /// <summary>
        /// True in the frame the first touch begins with point inside bounds, while taps are enabled.
        /// </summary>
        public static bool OnTapPressed(Bounds bounds, Vector2 point)
        {
            if (!tapEnabled || Input.touches.Length == 0)
            {
                return false;
            }

            return Input.GetTouch(0).phase == TouchPhase.Began && Contains(bounds, point);
        }

        /// <summary>
        /// True while the first touch is held with point inside bounds.
        /// </summary>
        public static bool OnTap(Bounds bounds, Vector2 point)
        {
            if (Input.touches.Length == 0)
            {
                return false;
            }

            TouchPhase phase = Input.GetTouch(0).phase;

            return phase != TouchPhase.Ended && phase != TouchPhase.Canceled && Contains(bounds, point);
        }

        /// <summary>
        /// A 2D point lies in the bounds when its x and y do, whatever the bounds' depth.
        /// </summary>
        internal static bool Contains(Bounds bounds, Vector2 point)
        {
            return bounds.Contains(new Vector3(point.x, point.y, bounds.center.z));
        }
    }
}
