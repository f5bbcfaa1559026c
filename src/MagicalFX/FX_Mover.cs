/*
 * Flies the object forward at Speed units per second and steers it back to its starting heading.
 * Start stores that heading, then tilts the object by a random angle within ±Noise. Each
 * LateUpdate turns it a Damping fraction toward the stored heading, so the tilt fades over a few
 * frames.
 */
using System;
using UnityEngine;

namespace MagicalFX
{
    [RequireComponent(typeof(Rigidbody))]
    public class FX_Mover : MonoBehaviour
    {
        public float Speed = 1f;
        public Vector3 Noise = Vector3.zero;
        public float Damping = 0.3f;
        private Quaternion direction;

        // Use this for initialization
        private void Start()
        {
            direction = Quaternion.LookRotation(transform.forward * 1000);
            transform.Rotate(new Vector3(UnityEngine.Random.Range(-Noise.x, Noise.x), UnityEngine.Random.Range(-Noise.y, Noise.y), UnityEngine.Random.Range(-Noise.z, Noise.z)));
        }

        private void LateUpdate()
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, direction, Damping);
            transform.position += transform.forward * Speed * Time.deltaTime;
        }
    }
}
