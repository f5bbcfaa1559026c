/*
 * Pulses the object's local scale between minPulse and maxPulse by easing toward the current
 * target and flipping the target when within 0.1. Trigger starts a self-rescheduling Pulse chain
 * that runs about once per frame until the tick count is reached, or forever when loop is set.
 */
using UnityEngine;

public class PulseEffect : MonoBehaviour
{
    [SerializeField] private bool triggerOnEnable;
    [SerializeField] private bool loop;

    [SerializeField] private Vector3 maxPulse;

    [Tooltip("Enable this to set current scale values on maxPulse")]
    [SerializeField] private bool setMaxPulse;

    [Tooltip("Enable this to set current scale values on minPulse")]
    [SerializeField] private Vector3 minPulse;
    [SerializeField] private bool setMinPulse;

    [SerializeField] private float pulseSpeed;
    [SerializeField] private int ticks;
    private int currentTick;

    private Vector3 currentScaleTarget;

    public void Trigger()
    {
        transform.localScale = minPulse;
        currentScaleTarget = maxPulse;
        currentTick = 0;
        Pulse();
    }

    private void Pulse()
    {
        // A tick counts one full out-and-back: with ticks set to 2 the scale goes max, min, max,
        // min and stops near minPulse.
        if (loop || currentTick < ticks)
        {
            transform.localScale = Vector3.Lerp(transform.localScale, currentScaleTarget, pulseSpeed * Time.deltaTime);

            if (Vector3.Distance(transform.localScale, currentScaleTarget) < .1f) 
                SwitchDirection();
            
            Invoke("Pulse", Time.deltaTime);
        }
    }

    private void SwitchDirection ()
    {
        if (currentScaleTarget == maxPulse)
        {
            currentScaleTarget = minPulse;
        } else {
            currentScaleTarget = maxPulse;
            currentTick++;
        }
    }

    private void OnEnable()
    {
        if (triggerOnEnable)
        {
            Trigger();
        }
    }

    [ExecuteInEditMode]
    private void OnValidate()
    {
        // Ticking one of the set boxes copies the current scale into that field and clears the
        // box; only one of the two is handled per validation.
        if (setMaxPulse)
        {
            setMaxPulse = false;
            maxPulse = transform.localScale;
        }
        else if (setMinPulse)
        {
            setMinPulse = false;
            minPulse = transform.localScale;
        }
    }
}
