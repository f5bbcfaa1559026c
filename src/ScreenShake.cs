/*
 * Shakes the camera around the position it had on enable, triggered by a ShakeScreenEvent or a
 * direct StartShake call. StartShake stores the settings and an end time, then repeats Shake at
 * frame-length intervals. Each Shake offsets the camera diagonally by the intensity; once the end
 * time passes, it cancels itself and restores the camera.
 */
using UnityEngine;
using Utils;

[RequireComponent(typeof(Camera))]
public class ScreenShake : MonoBehaviour
{
    [SerializeField]
    private Camera cam;
    private Vector3 standardCamPos;

    [SerializeField]
    private float shakeIntensity;

    [SerializeField]
    private float shakeTime;

    [SerializeField]
    private bool lerpShake;

    private float currentShakeTime;

    private float lerpedShakeIntensity;

    private int lerpDirection;

    private void Reset()
    {
        cam = this.GetComponent<Camera>();
    }

    private void OnEnable()
    {
        standardCamPos = cam.transform.position;

        GlobalEvents.AddListener<ShakeScreenEvent>(OnShakeScreenEvent);
    }

    private void OnDisable()
    {
        GlobalEvents.RemoveListener<ShakeScreenEvent>(OnShakeScreenEvent);
    }

    private void OnShakeScreenEvent(ShakeScreenEvent evt)
    {
        StartShake(evt.intensity, evt.time, evt.lerpShake);
    }

    public void StartShake(float intensity, float time, bool lerpShake = false)
    {
        shakeIntensity  = intensity;
        shakeTime       = time;
        // An absolute end time: time 0.5 started at Time.time 10 ends at 10.5.
        currentShakeTime= Time.time + time;
        this.lerpShake  = lerpShake;

        if(lerpShake)
        {
            lerpDirection       = 1;
            lerpedShakeIntensity= 0f;
        }
        else
        {
            lerpedShakeIntensity = 1f;
        }

        Shake();
        // Cancelling first lets a new shake replace a running one instead of stacking two
        // repeating calls.
        CancelInvoke("Shake");
        // The repeat interval is the frame length at the moment the shake starts.
        InvokeRepeating("Shake", Time.deltaTime, Time.deltaTime);
    }
    private void Shake()
    {
        // The loops reject 0, so x and y are each -1 or 1 and every offset moves both axes by the
        // full scaled intensity.
        int x = 0;
        while(x == 0)
            x = Random.Range(-1, 2);
        int y = 0;
        while(y == 0)
            y = Random.Range(-1, 2);

        if(lerpShake)
        {
            // The ramp adds shakeTime*deltaTime per call, e.g. shakeTime 0.5 at deltaTime 0.02
            // adds 0.01, reaching full strength after about 100 calls.
            if(lerpedShakeIntensity < 1f)
                lerpedShakeIntensity += shakeTime * Time.deltaTime * lerpDirection;
        }

        cam.transform.position = standardCamPos + new Vector3(shakeIntensity * x * lerpedShakeIntensity, shakeIntensity * y * lerpedShakeIntensity, 0);

        if(currentShakeTime < Time.time)
        {
            CancelInvoke("Shake");
            this.transform.position = standardCamPos;
        }
    }

    /// <summary>
    /// Stops any running shake at once and restores the stored camera position.
    /// </summary>
    public void Dispose()
    {
        CancelInvoke("Shake");
        this.transform.position = standardCamPos;
    }
}
