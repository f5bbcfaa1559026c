/*
 * The handlers of each event type, shared by GlobalEvents and LocalEvents. The handlers of a type
 * are kept as one multicast delegate, which is never changed in place: a handler added or removed
 * while an event is being invoked leaves that invoke as it began.
 */
using System;
using System.Collections.Generic;

namespace Utils
{
    internal class ListenerTable
    {
        private readonly Dictionary<Type, Delegate> handlers = new Dictionary<Type, Delegate>();

        public void AddListener<T>(Action<T> handler) where T : IEvent
        {
            Delegate current;
            handlers.TryGetValue(typeof(T), out current);
            handlers[typeof(T)] = Delegate.Combine(current, handler);
        }

        public void RemoveListener<T>(Action<T> handler) where T : IEvent
        {
            Delegate current;
            if (handlers.TryGetValue(typeof(T), out current))
            {
                handlers[typeof(T)] = Delegate.Remove(current, handler);
            }
        }

        public void Invoke<T>(T evt) where T : IEvent
        {
            Delegate current;
            if (handlers.TryGetValue(typeof(T), out current) && current != null)
            {
                ((Action<T>)current)(evt);
            }
        }
    }
}
