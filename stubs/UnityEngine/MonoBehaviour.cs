// Stand-in for Unity's MonoBehaviour (UnityEngine), written for this project's scripts: the messages
// (Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy) found by name at
// any access level, Invoke/InvokeRepeating/CancelInvoke by method name (they keep running while the
// behaviour is disabled or its object inactive) and coroutines (stopped when the object is
// deactivated or destroyed). World drives them each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool onEnableSent;
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            World.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            World.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke(string methodName)
        {
            World.CancelInvokes(this, methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartCoroutine(routine, null);
        }

        /// <summary>Runs the IEnumerator method of that name (any access level) as a coroutine.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo method = Messages.Find(GetType(), methodName);
            if (method == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return StartCoroutine((IEnumerator)method.Invoke(this, null), methodName);
        }

        private Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine, methodName);
            World.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(string methodName)
        {
            World.StopCoroutines(this, c => c.methodName == methodName);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            World.StopCoroutines(this, c => c.routine == routine);
        }

        /// <summary>Brings the messages in line with the object's state: Awake once it is first
        /// active, OnEnable/OnDisable as it becomes active and enabled or stops being so.</summary>
        internal void SyncState()
        {
            if (destroyed)
            {
                return;
            }
            if (!awoken && gameObject.activeInHierarchy)
            {
                awoken = true;
                Messages.Send(this, "Awake");
            }
            bool live = awoken && !destroyed && enabled && gameObject.activeInHierarchy;
            if (live && !onEnableSent)
            {
                onEnableSent = true;
                Messages.Send(this, "OnEnable");
            }
            else if (!live && onEnableSent)
            {
                onEnableSent = false;
                Messages.Send(this, "OnDisable");
            }
            if (!gameObject.activeInHierarchy)
            {
                World.StopCoroutines(this, c => true);
            }
        }
    }

    /// <summary>Finds and calls a script's parameterless methods by name, declared on its type or a base type.</summary>
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out MethodInfo found))
            {
                return found;
            }
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
            {
                found = t.GetMethod(name, flags, null, Type.EmptyTypes, null);
                if (found != null)
                {
                    break;
                }
            }
            cache[(type, name)] = found;
            return found;
        }

        /// <summary>Calls the method if the target has it; an exception is logged, as Unity does.</summary>
        internal static object Send(object target, string name)
        {
            MethodInfo method = Find(target.GetType(), name);
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }
    }
}
