// Stand-in for the parts of Unity's serializer that this project's scripts rely on: the defaults a
// new component or ScriptableObject gets for its null serialized fields ("" strings, empty arrays,
// new lists, new [Serializable] objects) and Instantiate's clone of a GameObject with its children
// and components, whose serialized fields are deep-copied with references into the original
// hierarchy pointed at the clone's parts. Serialized fields of scripts (and their data) are the
// public or [SerializeField] ones that are not static, readonly or [NonSerialized], of a type Unity
// serializes; the engine's own components (this assembly) have all their fields copied.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Fills and copies serialized fields by reflection, for Instantiate and for new components and
    /// ScriptableObjects. Clone first builds the whole copied hierarchy and records each original
    /// object against its copy in map, then copies fields, so references into the original resolve
    /// to the copies while outside references stay shared. ApplyDefaults gives script fields that
    /// are still null an empty string, an empty array or list, or a new [Serializable] object.
    /// Unlike Unity's native serializer, this work is done with reflection, and copying stops past
    /// a nesting depth of 7.
    /// </summary>
    internal static class Serializer
    {
        private const int MaxDepth = 7;
        private static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static void ApplyDefaults(object target)
        {
            foreach (FieldInfo field in Fields(target.GetType()))
            {
                if (!IsEngine(field.DeclaringType))
                {
                    field.SetValue(target, Defaulted(field.GetValue(target), field.FieldType, 0));
                }
            }
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            if (original is GameObject || original is Component)
            {
                GameObject source = original is Component component ? component.gameObject : (GameObject)original;
                List<(Component from, Component to)> pairs = new List<(Component, Component)>();
                GameObject root = Build(source, null, map, pairs);
                foreach ((Component from, Component to) in pairs)
                {
                    CopyFields(from, to, map, 0);
                    ApplyDefaults(to);
                }
                root.name = source.name + "(Clone)";
                if (position.HasValue)
                {
                    root.transform.position = position.Value;
                }
                if (rotation.HasValue)
                {
                    root.transform.rotation = rotation.Value;
                }
                World.SyncHierarchy(root);
                return map[original];
            }
            if (original is ScriptableObject asset)
            {
                ScriptableObject copy = ScriptableObject.Create(asset.GetType(), created =>
                {
                    CopyFields(asset, created, map, 0);
                    ApplyDefaults(created);
                });
                copy.name = asset.name + "(Clone)";
                return copy;
            }
            Object clone = original.ShallowCopy();
            clone.name = original.name + "(Clone)";
            return clone;
        }

        /// <summary>New objects and components for the hierarchy (no messages yet), recorded in map.</summary>
        private static GameObject Build(GameObject source, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.SetActiveRaw(source.activeSelf);
            copy.transform.SetParentRaw(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.components)
            {
                if (component is Transform || component.destroyed)
                {
                    continue;
                }
                Component made = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.Attach(made);
                if (component is Behaviour behaviour)
                {
                    ((Behaviour)made).SetEnabledRaw(behaviour.enabled);
                }
                map[component] = made;
                pairs.Add((component, made));
            }
            foreach (Transform child in source.transform.children.ToArray())
            {
                Build(child.gameObject, copy.transform, map, pairs);
            }
            return copy;
        }

        private static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo field in Fields(from.GetType()))
            {
                field.SetValue(to, CopyValue(field.GetValue(from), map, depth));
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null || value is string)
            {
                return value;
            }
            if (value is Object reference)
            {
                return map.TryGetValue(reference, out Object mapped) ? mapped : reference;
            }
            Type type = value.GetType();
            // Past depth 7, a nested array, list or [Serializable] object is returned as it is, so
            // the clone shares it with the original, whereas Unity's Instantiate copies plain
            // serialized data by value.
            if (type.IsPrimitive || type.IsEnum || depth > MaxDepth)
            {
                return value;
            }
            if (value is Array array && type.GetArrayRank() == 1)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                }
                return copy;
            }
            if (IsList(type))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    copy.Add(CopyValue(item, map, depth + 1));
                }
                return copy;
            }
            if (type.IsValueType)
            {
                // value is a boxed copy already; its fields are copied in place.
                CopyFields(value, value, map, depth + 1);
                return value;
            }
            if (IsSerializableData(type))
            {
                object copy = New(type);
                CopyFields(value, copy, map, depth + 1);
                return copy;
            }
            return value;
        }

        private static object Defaulted(object value, Type type, int depth)
        {
            if (type == typeof(string))
            {
                return value ?? "";
            }
            if (depth > MaxDepth)
            {
                return value;
            }
            if (type.IsArray && type.GetArrayRank() == 1)
            {
                Type element = type.GetElementType();
                Array array = (Array)value ?? Array.CreateInstance(element, 0);
                if (NeedsDefaults(element))
                {
                    for (int i = 0; i < array.Length; i++)
                    {
                        array.SetValue(Defaulted(array.GetValue(i), element, depth + 1), i);
                    }
                }
                return array;
            }
            if (IsList(type))
            {
                Type element = type.GetGenericArguments()[0];
                IList list = (IList)(value ?? Activator.CreateInstance(type));
                if (NeedsDefaults(element))
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        list[i] = Defaulted(list[i], element, depth + 1);
                    }
                }
                return list;
            }
            if (NeedsDefaults(type))
            {
                value = value ?? New(type);
                foreach (FieldInfo field in Fields(type))
                {
                    field.SetValue(value, Defaulted(field.GetValue(value), field.FieldType, depth + 1));
                }
            }
            return value;
        }

        private static bool NeedsDefaults(Type type)
        {
            return type == typeof(string) || (!IsEngine(type) && IsSerializableData(type));
        }

        /// <summary>The fields the serializer keeps, cached per type.</summary>
        private static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out FieldInfo[] cached))
            {
                return cached;
            }
            List<FieldInfo> fields = new List<FieldInfo>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && !IsCore(t); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(flags))
                {
                    if (IsEngine(t) || IsSerialized(field))
                    {
                        fields.Add(field);
                    }
                }
            }
            return fieldCache[type] = fields.ToArray();
        }

        private static bool IsSerialized(FieldInfo field)
        {
            return !field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute), false)
                && (field.IsPublic || field.IsDefined(typeof(SerializeField), false))
                && IsSerializable(field.FieldType, true);
        }

        private static bool IsSerializable(Type type, bool collections)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
            {
                return true;
            }
            if (type.IsArray)
            {
                return collections && type.GetArrayRank() == 1 && IsSerializable(type.GetElementType(), false);
            }
            if (IsList(type))
            {
                return collections && IsSerializable(type.GetGenericArguments()[0], false);
            }
            return (IsEngine(type) && type.IsValueType) || IsSerializableData(type);
        }

        /// <summary>A plain [Serializable] class or struct of the project (not a delegate or a System type).</summary>
        private static bool IsSerializableData(Type type)
        {
            return type.IsDefined(typeof(SerializableAttribute), false) && !type.IsAbstract && !type.IsInterface
                && !type.IsPrimitive && !typeof(Delegate).IsAssignableFrom(type) && !typeof(Object).IsAssignableFrom(type)
                && type.Namespace != "System" && !(type.Namespace ?? "").StartsWith("System.");
        }

        private static bool IsList(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
        }

        private static bool IsEngine(Type type)
        {
            return type.Assembly == typeof(Object).Assembly;
        }

        /// <summary>The engine's bookkeeping classes, whose state is handled by hand.</summary>
        private static bool IsCore(Type type)
        {
            return type == typeof(object) || type == typeof(ValueType) || type == typeof(Object) || type == typeof(Component)
                || type == typeof(Behaviour) || type == typeof(MonoBehaviour) || type == typeof(ScriptableObject);
        }

        private static object New(Type type)
        {
            return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : RuntimeHelpers.GetUninitializedObject(type);
        }
    }
}
