/*
 * On enable, lifts the microphone to startY, keeping its x and z. Each frame it then lowers it at
 * moveSpeed units per second until it is no longer above its original height.
 */
using UnityEngine;
using Utils;

public class MicMovement : MonoBehaviour
{
    [SerializeField]
    private Transform   microphone;
    [SerializeField]
    private float       moveSpeed;
    [SerializeField]
    private float       startY;

    private Vector3 startPosition;
    private Vector3 endPosition;

    private void OnEnable()
    {
        endPosition = microphone.transform.position;
        startPosition = microphone.transform.position;
        startPosition.y = startY;

        microphone.transform.position = startPosition;
    }

    void Update()
    {
        // The last step can pass the end height by up to one frame's movement.
        if(microphone.position.y > endPosition.y)
            microphone.position-= (Vector3.up*moveSpeed*Time.deltaTime);
    }
}
