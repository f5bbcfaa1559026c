/*
 * Starts one camera shake of Power through CameraEffect; it does nothing if no FX_Camera has
 * registered.
 */
using UnityEngine;

namespace MagicalFX
{
    public class FX_ShakeCamera : MonoBehaviour
    {
        public Vector3 Power = Vector3.up;

        // Use this for initialization
        private void Start()
        {
            CameraEffect.Shake(Power);
        }
    }
}
