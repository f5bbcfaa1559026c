// Stand-in for Unity's Object (UnityEngine), written for this project's scripts: a name, Instantiate
// (a deep clone, see Serializer), Destroy (applied at the end of the frame, or after a delay),
// FindObjectOfType, and Unity's null checks: a destroyed object compares equal to null and is false.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string objectName = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static Object Instantiate(Object original)
        {
            return Serializer.Clone(original, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Serializer.Clone(original, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj != null)
            {
                World.ScheduleDestroy(obj, t);
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        /// <summary>The first live object of the type (a class or an interface) in the active scene, or null.</summary>
        public static Object FindObjectOfType(Type type)
        {
            List<Object> found = World.FindAll(type);
            return found.Count > 0 ? found[0] : null;
        }

        internal Object ShallowCopy()
        {
            return (Object)MemberwiseClone();
        }

        public static implicit operator bool(Object obj)
        {
            return obj != null;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null;
            bool bNull = b is null;
            if (aNull && bNull)
            {
                return true;
            }
            if (aNull)
            {
                return b.destroyed;
            }
            if (bNull)
            {
                return a.destroyed;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }
    }
}
