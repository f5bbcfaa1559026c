// Stand-in for Unity's Renderer, SpriteRenderer and MeshRenderer (UnityEngine), written for this
// project's scripts: state only, nothing is drawn. isVisible is true while the renderer is enabled,
// its object is active and its position lies inside Camera.main's orthographic view.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;

        public bool isVisible
        {
            get
            {
                if (!enabled || !gameObject.activeInHierarchy)
                {
                    return false;
                }
                Camera camera = Camera.main;
                if (camera == null)
                {
                    return false;
                }
                Vector3 viewport = camera.WorldToViewportPoint(transform.position);
                return viewport.x >= 0f && viewport.x <= 1f && viewport.y >= 0f && viewport.y <= 1f;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer
    {
    }
}
