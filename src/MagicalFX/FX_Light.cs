/*
 * Fades the Light on this object by moving its intensity a Delay fraction of the way to zero each
 * frame, whatever the frame time; Delay 0.5 halves it per frame.
 */
using UnityEngine;

namespace MagicalFX
{
    public class FX_Light : MonoBehaviour
    {
        public float Delay = 0.5f;
        private Light lighter;

        // Use this for initialization
        private void Start()
        {
            lighter = GetComponent<Light>();
        }

        // Update is called once per frame
        private void Update()
        {
            if (lighter) lighter.intensity = Mathf.Lerp(lighter.intensity, 0, Delay);
        }
    }
}
