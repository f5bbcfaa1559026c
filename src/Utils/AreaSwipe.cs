/*
 * A swipe over the area of this object's Collider2D. A touch that moves inside the area makes the
 * swipe valid, and it stays valid while that touch is held inside; it ends when the touch is
 * lifted or leaves the area. Any finger counts, so MultiConditionalSwipe can ask for several areas
 * at once.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Utils
{
    public class AreaSwipe : MonoBehaviour
    {
        private Collider2D area;

        /// <summary>
        /// The fingers that are swiping inside the area.
        /// </summary>
        private List<int> swipingFingers = new List<int>();

        public bool IsValid
        {
            get
            {
                return swipingFingers.Count > 0;
            }
        }

        private void Awake()
        {
            area = GetComponent<Collider2D>();
        }

        private void Update()
        {
            List<int> stillSwiping = new List<int>();

            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    continue;
                }

                Vector2 point = Camera.main.ScreenToWorldPoint(touch.position);

                if (TapUtils.Contains(area.bounds, point) &&
                    (touch.phase == TouchPhase.Moved || swipingFingers.Contains(touch.fingerId)))
                {
                    stillSwiping.Add(touch.fingerId);
                }
            }

            swipingFingers = stillSwiping;
        }

        private void OnDisable()
        {
            swipingFingers.Clear();
        }
    }
}
