/*
 * Multiplies the object's existing scale once at start by a random factor between ScaleMin and
 * ScaleMax; the defaults can shrink it to nothing.
 */
using System;
using UnityEngine;

namespace MagicalFX
{
    public class FX_RandomScale : MonoBehaviour
    {
        public float ScaleMin = 0;
        public float ScaleMax = 1;

        // Use this for initialization
        private void Start()
        {
            transform.localScale *= UnityEngine.Random.Range(ScaleMin, ScaleMax);
        }

        // Update is called once per frame
        private void Update()
        {
        }
    }
}
