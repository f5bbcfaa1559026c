/*
 * Spins the object while it is enabled by adding rotationVelocity times the frame time to its
 * Euler angles each frame, so the vector is in degrees per second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RotateInCoroutine : MonoBehaviour
{
    [SerializeField] private Vector3 rotationVelocity;
    private bool loading;

    private void OnEnable()
    {
        StartCoroutine("Rotate");
    }

    private IEnumerator Rotate()
    {
        loading = true;
        while (loading)
        {
            yield return new WaitForEndOfFrame();
            transform.eulerAngles += rotationVelocity * Time.deltaTime;
        }
    }

    private void OnDisable()
    {
        loading = false;
        StopCoroutine("Rotate");
    }
}
