// The engine loop of this project's Unity stand-in, and the host's handle on it (the example and
// the tests play the engine's part through it). It holds the scene's GameObjects, the pending
// Invokes, coroutines and Destroys, and runs frames in Unity's order:
//   advance Time; update touches and keys; Start for started-to-be components; FixedUpdate steps
//   (0.02 s each, then the engine components' own fixed step); Update; due Invokes; coroutines
//   waiting on null or WaitForSeconds; LateUpdate; WaitForEndOfFrame coroutines; due Destroys.
// Building a scene as Unity loads it (fields set before Awake): make the GameObject, SetActive(false),
// AddComponent, SetField, then SetActive(true). A prefab: build it inactive, RegisterResource it,
// then SetActive(true); it never takes part in the scene, its Instantiate clones do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class World
    {
        private sealed class Invocation
        {
            internal MonoBehaviour target;
            internal string methodName;
            internal MethodInfo method;
            internal double due;
            internal float repeatRate;
            internal long order;
        }

        private static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Invocation> invocations = new List<Invocation>();
        private static readonly List<(Object target, double due)> destroys = new List<(Object, double)>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        private static long invocationCount;

        internal static double now;
        internal static double fixedNow;
        internal static float deltaTime;
        internal static int frame;
        internal static bool inFrame;
        internal static bool inFixedStep;
        internal static bool atEndOfFrame;

        /// <summary>Where Resources.Load looks for PATH.txt (TextAsset) and PATH.json (ScriptableObject).</summary>
        public static string ResourcesFolder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>Destroys every object now (with OnDisable/OnDestroy), and clears resources, PlayerPrefs,
        /// input, Application state and time; Random is reseeded with 0.</summary>
        public static void Reset()
        {
            foreach (GameObject gameObject in objects.ToArray())
            {
                if (gameObject.transform.parent == null)
                {
                    DestroyNow(gameObject);
                }
            }
            objects.Clear();
            coroutines.Clear();
            invocations.Clear();
            destroys.Clear();
            resources.Clear();
            Resources.ClearLoaded();
            PlayerPrefs.Clear();
            Input.Clear();
            Application.ResetState();
            Random.InitState(0);
            now = fixedNow = 0;
            deltaTime = 0f;
            frame = 0;
        }

        /// <summary>One frame of deltaTime seconds (at most Time.maximumDeltaTime).</summary>
        public static void Step(float deltaTime = 1f / 60f)
        {
            inFrame = true;
            World.deltaTime = Math.Min(deltaTime, Time.maximumDeltaTime);
            now += World.deltaTime;
            frame++;
            Input.NextFrame();

            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (!behaviour.started && behaviour.onEnableSent && !behaviour.destroyed)
                {
                    behaviour.started = true;
                    if (Messages.Send(behaviour, "Start") is IEnumerator routine)
                    {
                        behaviour.StartCoroutine(routine);
                    }
                }
            }

            while (fixedNow + Time.fixedDeltaTime <= now + 1e-6)
            {
                fixedNow += Time.fixedDeltaTime;
                inFixedStep = true;
                SendToRunning("FixedUpdate");
                foreach (GameObject gameObject in objects.ToArray())
                {
                    foreach (Component component in gameObject.components.ToArray())
                    {
                        if (gameObject.activeInHierarchy && !component.destroyed)
                        {
                            component.EngineFixedUpdate();
                        }
                    }
                }
                inFixedStep = false;
            }

            SendToRunning("Update");
            RunInvocations();
            StepCoroutines(false);
            SendToRunning("LateUpdate");
            atEndOfFrame = true;
            StepCoroutines(true);
            atEndOfFrame = false;
            coroutines.RemoveAll(c => c.done);
            // Due Destroys are applied here, after the WaitForEndOfFrame coroutines. Unity
            // destroys objects before rendering, so before those coroutines run.
            ApplyDestroys();
            inFrame = false;
        }

        /// <summary>Steps frames until that much game time has passed.</summary>
        public static void Run(float seconds, float deltaTime = 1f / 60f)
        {
            double end = now + seconds;
            while (now + 1e-6 < end)
            {
                Step(deltaTime);
            }
        }

        /// <summary>A touch begins there: phase Began in the next frame, then Stationary.</summary>
        public static void BeginTouch(Vector2 screenPosition, int fingerId = 0)
        {
            Input.Queue(fingerId, TouchPhase.Began, screenPosition);
        }

        /// <summary>The touch moves there: phase Moved in the next frame.</summary>
        public static void MoveTouch(Vector2 screenPosition, int fingerId = 0)
        {
            Input.Queue(fingerId, TouchPhase.Moved, screenPosition);
        }

        /// <summary>The touch ends: phase Ended in the next frame, gone the frame after.</summary>
        public static void EndTouch(int fingerId = 0)
        {
            Input.Queue(fingerId, TouchPhase.Ended, default(Vector2));
        }

        /// <summary>Input.GetKeyUp(key) is true during the next frame only.</summary>
        public static void ReleaseKey(KeyCode key)
        {
            Input.QueueKeyUp(key);
        }

        /// <summary>Sets a field by name, any access level, declared on the object's type or a base type.</summary>
        public static void SetField(object target, string name, object value)
        {
            RequireField(target.GetType(), name).SetValue(target, value);
        }

        public static T GetField<T>(object target, string name)
        {
            return (T)RequireField(target.GetType(), name).GetValue(target);
        }

        /// <summary>Resources.Load(path) returns the asset. A GameObject registered here leaves the scene.</summary>
        public static void RegisterResource(string path, Object asset)
        {
            resources[path] = asset;
            if (asset is GameObject gameObject)
            {
                bool was = gameObject.activeInHierarchy;
                gameObject.isAsset = true;
                if (was)
                {
                    SyncHierarchy(gameObject);
                }
            }
        }

        /// <summary>The live objects or components of the type in the scene whose objects are active.</summary>
        internal static List<T> FindAll<T>() where T : Object
        {
            return FindAll(typeof(T)).Cast<T>().ToList();
        }

        internal static List<Object> FindAll(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject gameObject in objects)
            {
                if (!gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(gameObject))
                {
                    found.Add(gameObject);
                }
                foreach (Component component in gameObject.components)
                {
                    if (!component.destroyed && type.IsInstanceOfType(component))
                    {
                        found.Add(component);
                    }
                }
            }
            return found;
        }

        internal static FieldInfo FindField(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, flags);
                if (field != null)
                {
                    return field;
                }
            }
            return null;
        }

        private static FieldInfo RequireField(Type type, string name)
        {
            return FindField(type, name) ?? throw new ArgumentException(type.FullName + " has no field '" + name + "'");
        }

        internal static void Register(GameObject gameObject)
        {
            objects.Add(gameObject);
        }

        internal static void Sync(Component component)
        {
            if (component is MonoBehaviour behaviour)
            {
                behaviour.SyncState();
            }
        }

        /// <summary>Brings every component of the object and its children in line with their state, parents first.</summary>
        internal static void SyncHierarchy(GameObject root)
        {
            foreach (GameObject gameObject in Hierarchy(root))
            {
                foreach (Component component in gameObject.components.ToArray())
                {
                    Sync(component);
                }
            }
        }

        private static List<GameObject> Hierarchy(GameObject root)
        {
            List<GameObject> all = new List<GameObject> { root };
            for (int i = 0; i < all.Count; i++)
            {
                foreach (Transform child in all[i].transform.children)
                {
                    all.Add(child.gameObject);
                }
            }
            return all;
        }

        private static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in objects)
            {
                if (gameObject.activeInHierarchy)
                {
                    behaviours.AddRange(gameObject.components.OfType<MonoBehaviour>());
                }
            }
            return behaviours;
        }

        private static void SendToRunning(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.started && behaviour.onEnableSent && !behaviour.destroyed)
                {
                    Messages.Send(behaviour, message);
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour target, string methodName, float time, float repeatRate)
        {
            MethodInfo method = Messages.Find(target.GetType(), methodName);
            if (method == null)
            {
                Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            invocations.Add(new Invocation
            {
                target = target, methodName = methodName, method = method,
                due = now + time, repeatRate = repeatRate, order = invocationCount++
            });
        }

        internal static void CancelInvokes(MonoBehaviour target, string methodName)
        {
            invocations.RemoveAll(i => ReferenceEquals(i.target, target) && (methodName == null || i.methodName == methodName));
        }

        /// <summary>Calls the Invokes that are due, earliest first; repeating ones are rescheduled.</summary>
        private static void RunInvocations()
        {
            List<Invocation> due = invocations.Where(i => i.due <= now + 1e-6).OrderBy(i => i.due).ThenBy(i => i.order).ToList();
            foreach (Invocation invocation in due)
            {
                if (!invocations.Contains(invocation))
                {
                    continue;
                }
                if (invocation.repeatRate < 0f)
                {
                    invocations.Remove(invocation);
                }
                else
                {
                    invocation.due += invocation.repeatRate;
                }
                try
                {
                    invocation.method.Invoke(invocation.target, null);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                }
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine coroutine in coroutines)
            {
                if (ReferenceEquals(coroutine.owner, owner) && match(coroutine))
                {
                    coroutine.done = true;
                }
            }
        }

        private static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.IsDue(endOfFrame))
                {
                    coroutine.Step();
                }
            }
        }

        internal static void ScheduleDestroy(Object target, float delay)
        {
            destroys.Add((target, now + delay));
        }

        private static void ApplyDestroys()
        {
            List<(Object target, double due)> due = destroys.Where(d => d.due <= now + 1e-6).ToList();
            destroys.RemoveAll(d => d.due <= now + 1e-6);
            foreach ((Object target, double _) in due)
            {
                DestroyNow(target);
            }
        }

        /// <summary>OnDisable for the enabled ones, OnDestroy for the awoken ones, then gone.</summary>
        private static void DestroyNow(Object target)
        {
            // Destroying a Transform is silently ignored in this stub, unlike Unity, which logs an
            // error and tells the caller to destroy the GameObject.
            if (target.destroyed || target is Transform)
            {
                return;
            }
            List<Component> components = new List<Component>();
            List<GameObject> gameObjects = new List<GameObject>();
            if (target is GameObject root)
            {
                gameObjects = Hierarchy(root);
                components = gameObjects.SelectMany(g => g.components).ToList();
            }
            else if (target is Component component)
            {
                components.Add(component);
            }
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>())
            {
                if (behaviour.onEnableSent)
                {
                    behaviour.onEnableSent = false;
                    Messages.Send(behaviour, "OnDisable");
                }
            }
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>())
            {
                if (behaviour.awoken)
                {
                    Messages.Send(behaviour, "OnDestroy");
                }
            }
            target.destroyed = true;
            foreach (Component component in components)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                if (component is MonoBehaviour behaviour)
                {
                    StopCoroutines(behaviour, c => true);
                    CancelInvokes(behaviour, null);
                }
            }
            foreach (GameObject gameObject in gameObjects)
            {
                gameObject.destroyed = true;
                objects.Remove(gameObject);
            }
            if (target is GameObject destroyedRoot)
            {
                destroyedRoot.transform.SetParentRaw(null);
            }
        }
    }
}
