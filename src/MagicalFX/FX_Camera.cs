/*
 * Shakes a camera around a fixed rest position. The camera registers itself in the static
 * CameraEffect at Start, and any caller's Shake stores a power that fades toward zero each frame.
 */
using UnityEngine;

namespace MagicalFX
{
    public class FX_Camera : MonoBehaviour
    {
        private Vector3 positionTemp;
        private Vector3 forcePower;

        // Use this for initialization
        private void Start()
        {
            CameraEffect.CameraFX = this;
            positionTemp = transform.position;
        }

        public void Shake(Vector3 power)
        {
            forcePower = -power;
        }

        // Update is called once per frame
        private void Update()
        {
            // Each frame keeps about 1 - 5·deltaTime of the power, roughly 92% at 60 fps, so most
            // of a shake is gone within half a second.
            forcePower = Vector3.Lerp(forcePower, Vector3.zero, Time.deltaTime * 5.0f);
            // The position is rebuilt from positionTemp every frame, so any other movement of this
            // transform is overwritten.
            transform.position = positionTemp + new Vector3(Mathf.Cos(Time.time * 80) * forcePower.x, Mathf.Cos(Time.time * 80) * forcePower.y, Mathf.Cos(Time.time * 80) * forcePower.z);
        }
    }

    public static class CameraEffect
    {
        public static FX_Camera CameraFX;

        public static void Shake(Vector3 power)
        {
            if (CameraFX != null) CameraFX.Shake(power);
        }
    }
}
