// Stand-in for Unity's ScriptableObject (UnityEngine), written for this project's scripts: a data
// asset made by CreateInstance or loaded from Resources; it gets the serializer's defaults, then
// its Awake and OnEnable.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)Create(typeof(T), null);
        }

        /// <summary>A new instance with defaults, fields filled in by fill (if any) before Awake and OnEnable.</summary>
        internal static ScriptableObject Create(Type type, Action<ScriptableObject> fill)
        {
            ScriptableObject instance = (ScriptableObject)Activator.CreateInstance(type, true);
            Serializer.ApplyDefaults(instance);
            fill?.Invoke(instance);
            Messages.Send(instance, "Awake");
            Messages.Send(instance, "OnEnable");
            return instance;
        }
    }
}
