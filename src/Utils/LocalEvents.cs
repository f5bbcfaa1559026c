/*
 * An event channel of its own object: handlers listen to an event type and get the events of that
 * type invoked on this component only (an AnimationController's start and stop events).
 */
using System;
using UnityEngine;

namespace Utils
{
    public class LocalEvents : MonoBehaviour, IEventDispatcher
    {
        private ListenerTable listeners = new ListenerTable();

        public void AddListener<T>(Action<T> handler) where T : IEvent
        {
            listeners.AddListener(handler);
        }

        public void RemoveListener<T>(Action<T> handler) where T : IEvent
        {
            listeners.RemoveListener(handler);
        }

        public void Invoke<T>(T evt) where T : IEvent
        {
            listeners.Invoke(evt);
        }
    }
}
