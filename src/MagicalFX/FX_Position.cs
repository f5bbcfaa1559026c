/*
 * When Normal is set, snaps the object onto the surface below it. Awake casts a ray straight down,
 * puts the object at the hit point plus Offset and turns its forward axis to the surface normal.
 * If the ray hits nothing, it only adds Offset.
 */
using UnityEngine;

namespace MagicalFX
{
    public class FX_Position : MonoBehaviour
    {
        public bool Normal;
        public SpawnMode Mode;
        public Vector3 Offset = new Vector3(0, 0.001f, 0);
        // Use this for initialization
        private void Start()
        {
        }

        private void Awake()
        {
            if (Normal) PlaceNormal(transform.position);
        }

        public void PlaceNormal(Vector3 position)
        {
            RaycastHit hit;
            if (Physics.Raycast(position, -Vector3.up * 100, out hit))
            {
                transform.position = hit.point + Offset;
                transform.forward = hit.normal;
            }
            else transform.position = position + Offset;
        }
    }
}
