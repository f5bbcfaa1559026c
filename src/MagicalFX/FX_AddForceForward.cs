/*
 * Pushes the object once along its own forward axis at start, using the Rigidbody the component
 * requires; no force is applied after that first frame.
 */
using UnityEngine;

namespace MagicalFX
{
    [RequireComponent(typeof(Rigidbody))]
    public class FX_AddForceForward : MonoBehaviour
    {
        public float Force = 300;

        // Use this for initialization
        private void Start()
        {
            var rb = GetComponent<Rigidbody>();
            if (rb) rb.AddForce(transform.forward * Force);
        }

        // Update is called once per frame
        private void Update()
        {
        }
    }
}
