/*
 * Rotates by Speed degrees every physics step, so the rate follows the fixed timestep: at 50 steps
 * a second the default gives 50°/s around Y.
 */
using UnityEngine;

namespace MagicalFX
{
    public class FX_Rotation : MonoBehaviour
    {
        public Vector3 Speed = Vector3.up;

        // Use this for initialization
        private void Start()
        {
        }

        private void FixedUpdate()
        {
            transform.Rotate(Speed);
        }
    }
}
