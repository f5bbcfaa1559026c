// Stand-in for Unity's GameObject (UnityEngine), written for this project's scripts: name, tag, its
// Transform and components, SetActive with Unity's messages (Awake/OnEnable on activation, OnDisable
// and stopped coroutines on deactivation), and the GetComponent family, also for interfaces.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private readonly Transform ownTransform;
        private bool active = true;

        /// <summary>A registered Resources asset (a prefab): never active in the scene; its clones are.</summary>
        internal bool isAsset;

        /// <summary>
        /// Only this constructor exists here; Unity also has one without a name and one that takes
        /// component types to add.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            ownTransform = new Transform();
            Attach(ownTransform);
            World.Register(this);
        }

        public Transform transform
        {
            get { return ownTransform; }
        }

        /// <summary>The object itself, as in Unity.</summary>
        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws when a tag that is not
        /// defined in the project is set.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = ownTransform.parent;
                return active && !isAsset && !destroyed && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy)
            {
                World.SyncHierarchy(this);
            }
        }

        /// <summary>Sets activeSelf without messages (building a clone).</summary>
        internal void SetActiveRaw(bool value)
        {
            active = value;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            Attach(component);
            Serializer.ApplyDefaults(component);
            World.Sync(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in components)
            {
                if (type.IsInstanceOfType(component) && !component.destroyed)
                {
                    return component;
                }
            }
            return null;
        }

        /// <summary>The first active object of that name (for the host: the example's commands).</summary>
        public static GameObject Find(string name)
        {
            // The name is compared whole here, while Unity's Find also takes a path of names
            // joined by '/'.
            return World.FindAll<GameObject>().Find(gameObject => gameObject.name == name);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            Collect(this, found, true, false);
            return found.ToArray();
        }

        /// <summary>Depth first, this object first; only active objects are searched.</summary>
        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(this, found, includeInactive, true);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject gameObject, List<T> found, bool includeInactive, bool children)
        {
            if (!includeInactive && !gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in gameObject.components)
            {
                if (component is T match && !component.destroyed)
                {
                    found.Add(match);
                }
            }
            if (children)
            {
                foreach (Transform child in gameObject.transform.children)
                {
                    Collect(child.gameObject, found, includeInactive, true);
                }
            }
        }
    }
}
