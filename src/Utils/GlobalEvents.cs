/*
 * The game-wide event channel: handlers listen to an event type and get every event of that type
 * invoked anywhere.
 */
using System;

namespace Utils
{
    public static class GlobalEvents
    {
        private static readonly ListenerTable listeners = new ListenerTable();

        public static void AddListener<T>(Action<T> handler) where T : IEvent
        {
            listeners.AddListener(handler);
        }

        public static void RemoveListener<T>(Action<T> handler) where T : IEvent
        {
            listeners.RemoveListener(handler);
        }

        public static void Invoke<T>(T evt) where T : IEvent
        {
            listeners.Invoke(evt);
        }
    }
}
