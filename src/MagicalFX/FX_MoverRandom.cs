/*
 * Moves the object each physics step along its forward axis at Speed units per second. It also
 * adds a random jitter of up to ±Noise units per second on each world axis.
 */
using System;
using UnityEngine;

namespace MagicalFX
{
    public class FX_MoverRandom : MonoBehaviour
    {
        public float Speed = 1;
        public Vector3 Noise = Vector3.zero;

        // Use this for initialization
        private void Start()
        {
        }

        private void FixedUpdate()
        {
            transform.position += transform.forward * Speed * Time.fixedDeltaTime;
            transform.position += new Vector3(UnityEngine.Random.Range(-Noise.x, Noise.x), UnityEngine.Random.Range(-Noise.y, Noise.y), UnityEngine.Random.Range(-Noise.z, Noise.z)) * Time.fixedDeltaTime;
        }
    }
}
