// Stand-in for Unity's Input, Touch, TouchPhase and KeyCode (UnityEngine), written for this
// project's scripts: the touches and key releases the host feeds through World, each taking
// effect in the next frame (one change per finger per frame).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    /// <summary>
    /// Only Escape is defined here, with Unity's value; Unity's KeyCode names every key.
    /// </summary>
    public enum KeyCode
    {
        Escape = 27
    }

    /// <summary>
    /// Only fingerId, position and phase exist here; Unity's Touch also carries deltaPosition,
    /// deltaTime, tapCount and more.
    /// </summary>
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>
    /// Only these members exist here; Unity's Input also has touchCount, GetKey, GetKeyDown, the
    /// mouse and the axes.
    /// </summary>
    public static class Input
    {
        private static readonly List<Touch> current = new List<Touch>();
        private static readonly List<(int fingerId, TouchPhase phase, Vector2 position)> queued = new List<(int, TouchPhase, Vector2)>();
        private static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        private static HashSet<KeyCode> queuedKeysUp = new HashSet<KeyCode>();

        public static Touch[] touches
        {
            get { return current.ToArray(); }
        }

        public static Touch GetTouch(int index)
        {
            return current[index];
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return keysUp.Contains(key);
        }

        internal static void Queue(int fingerId, TouchPhase phase, Vector2 position)
        {
            queued.Add((fingerId, phase, position));
        }

        internal static void QueueKeyUp(KeyCode key)
        {
            queuedKeysUp.Add(key);
        }

        /// <summary>Ended touches go, held ones become Stationary, then each finger takes its next queued change.</summary>
        internal static void NextFrame()
        {
            current.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < current.Count; i++)
            {
                Touch held = current[i];
                held.phase = TouchPhase.Stationary;
                current[i] = held;
            }
            HashSet<int> changed = new HashSet<int>();
            for (int i = 0; i < queued.Count;)
            {
                (int fingerId, TouchPhase phase, Vector2 position) = queued[i];
                if (!changed.Add(fingerId))
                {
                    i++;
                    continue;
                }
                queued.RemoveAt(i);
                int index = current.FindIndex(t => t.fingerId == fingerId);
                if (phase == TouchPhase.Began)
                {
                    Touch touch = new Touch { fingerId = fingerId, position = position, phase = TouchPhase.Began };
                    if (index >= 0)
                    {
                        current[index] = touch;
                    }
                    else
                    {
                        current.Add(touch);
                    }
                }
                else if (index >= 0)
                {
                    Touch touch = current[index];
                    touch.phase = phase;
                    if (phase == TouchPhase.Moved)
                    {
                        touch.position = position;
                    }
                    current[index] = touch;
                }
            }
            keysUp = queuedKeysUp;
            queuedKeysUp = new HashSet<KeyCode>();
        }

        internal static void Clear()
        {
            current.Clear();
            queued.Clear();
            keysUp.Clear();
            queuedKeysUp.Clear();
        }
    }
}
