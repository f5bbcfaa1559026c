/*
 * Spawns Number copies of FX at start, one unit apart along the object's forward axis from its
 * position, each turned like the object. RaisingWall centres such a row on its own position.
 */
using UnityEngine;

namespace MagicalFX
{
    public class FX_SpawnDirection : MonoBehaviour
    {
        public GameObject FX;
        public int Number = 10;

        // Use this for initialization
        private void Start()
        {
            if (FX == null) return;
            for (int i = 0; i < Number; i++)
            {
                Instantiate(FX, transform.position + transform.forward * i, transform.rotation);
            }
        }
    }
}
