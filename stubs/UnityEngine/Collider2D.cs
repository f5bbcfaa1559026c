// Stand-in for Unity's Collider2D and BoxCollider2D (UnityEngine), written for this project's scripts:
// no physics, only the shape. bounds is the world-space axis-aligned box around the collider, from
// its offset and size, the transform's position, rotation and the scale of it and its parents; as in
// Unity's 2D physics the box has no depth and sits at the transform's z.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset;

        public Bounds bounds
        {
            get
            {
                Vector2 half = LocalSize() * 0.5f;
                Vector3 scale = WorldScale();
                Quaternion rotation = transform.rotation;
                Vector3 position = transform.position;
                float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
                for (int i = 0; i < 4; i++)
                {
                    Vector3 corner = new Vector3(
                        (offset.x + ((i & 1) == 0 ? -half.x : half.x)) * scale.x,
                        (offset.y + ((i & 2) == 0 ? -half.y : half.y)) * scale.y,
                        0f);
                    Vector3 world = position + rotation * corner;
                    minX = Mathf.Min(minX, world.x);
                    minY = Mathf.Min(minY, world.y);
                    maxX = Mathf.Max(maxX, world.x);
                    maxY = Mathf.Max(maxY, world.y);
                }
                return new Bounds(new Vector3((minX + maxX) * 0.5f, (minY + maxY) * 0.5f, position.z),
                    new Vector3(maxX - minX, maxY - minY, 0f));
            }
        }

        /// <summary>The collider's size before scaling; a point for the plain collider.</summary>
        protected virtual Vector2 LocalSize()
        {
            return Vector2.zero;
        }

        private Vector3 WorldScale()
        {
            Vector3 scale = Vector3.one;
            for (Transform t = transform; t != null; t = t.parent)
            {
                scale = Vector3.Scale(scale, t.localScale);
            }
            return scale;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        protected override Vector2 LocalSize()
        {
            return size;
        }
    }
}
