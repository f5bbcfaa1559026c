/*
 * Shows a help indicator once the player has been idle for timeTillIndicate seconds after the
 * component was enabled, and also enables the CameraHop. The component switches itself off on the
 * first touch or when the camera hop reports arrival.
 */
using UnityEngine;

public class IdleHelpIndicator : MonoBehaviour
{
    [SerializeField]
    private float timeTillIndicate;
    [SerializeField]
    private GameObject indicator;
    [SerializeField]
    private CameraHop camHop;

    private float time;

    private void OnEnable()
    {
        time = Time.time;
        // Unless the object's x position is exactly 44.9f, the component turns itself off at once,
        // but the event subscription below still happens.
        if (transform.position.x != 44.9f)
        {
            this.enabled = false;
        }

        camHop.OnCameraHopArrived += DisableThis;
    }

    private void OnDisable()
    {
        camHop.OnCameraHopArrived -= DisableThis;
    }

    // Update is called once per frame
    void Update()
    {
        // Fires once the elapsed time exceeds the threshold; for example, enabled at 3s with a 5s
        // threshold, it shows from just after 8s. It repeats the same assignments every frame
        // until disabled.
        if (time < Time.time - timeTillIndicate)
        {
            camHop.enabled = true;
            indicator.SetActive(true);
        }

        if (Input.touches.Length > 0)
        {
            DisableThis();
        }
    }

    private void DisableThis()
    {
        indicator.SetActive(false);
        this.enabled = false;
    }
}
