// Stand-in for Unity's Transform (UnityEngine), written for this project's scripts: local position,
// rotation and scale under a parent; the world values (position, rotation, eulerAngles, forward,
// right) follow the parents' position, rotation and scale. Setting parent keeps the world values.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps local position, rotation and scale with parent and child links, and gets world values
    /// by walking up the parents. Assigning parent keeps the world values. Unlike Unity's
    /// Transform, localRotation is internal rather than public and right has no setter, so scripts
    /// can reach rotation only through rotation, eulerAngles, forward and Rotate.
    /// </summary>
    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; } = Vector3.zero;
        internal Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                Vector3 worldScale = LossyScale();
                bool wasActive = gameObject.activeInHierarchy;
                SetParentRaw(value);
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = value == null ? Vector3.one : value.LossyScale();
                localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
                if (wasActive != gameObject.activeInHierarchy)
                {
                    World.SyncHierarchy(gameObject);
                }
            }
        }

        /// <summary>Moves this transform under another without changing the local values or sending messages.</summary>
        internal void SetParentRaw(Transform value)
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = value;
            if (value != null)
            {
                value.children.Add(this);
            }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.LocalToWorld(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.WorldToLocal(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        /// <summary>Rotates by Euler angles about the local axes.</summary>
        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers);
        }

        /// <summary>A point in this transform's space to world space.</summary>
        private Vector3 LocalToWorld(Vector3 point)
        {
            Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parentTransform == null ? inParent : parentTransform.LocalToWorld(inParent);
        }

        private Vector3 WorldToLocal(Vector3 point)
        {
            Vector3 inParent = parentTransform == null ? point : parentTransform.WorldToLocal(point);
            Vector3 unrotated = Quaternion.Inverse(localRotation) * (inParent - localPosition);
            return new Vector3(Divide(unrotated.x, localScale.x), Divide(unrotated.y, localScale.y), Divide(unrotated.z, localScale.z));
        }

        private Vector3 LossyScale()
        {
            Vector3 scale = localScale;
            for (Transform t = parentTransform; t != null; t = t.parentTransform)
            {
                scale = Vector3.Scale(scale, t.localScale);
            }
            return scale;
        }

        private static float Divide(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }
    }
}
