/*
 * Turns the object once at start by a random Euler angle within ±Rotation degrees on each axis.
 */
using System;
using UnityEngine;

namespace MagicalFX
{
    public class FX_RandomRotation : MonoBehaviour
    {
        public Vector3 Rotation;

        // Use this for initialization
        private void Start()
        {
            transform.Rotate(new Vector3(UnityEngine.Random.Range(-Rotation.x, Rotation.x), UnityEngine.Random.Range(-Rotation.y, Rotation.y), UnityEngine.Random.Range(-Rotation.z, Rotation.z)));
        }
    }
}
