/*
 * Carries a screen shake request's intensity, duration and lerp flag through the global event
 * system.
 */
using UnityEngine;

public class ShakeScreenEvent : SimonSays.SSIEvent, Utils.IEvent
{
    public float intensity;
    public float time;

    public bool lerpShake;

    public ShakeScreenEvent(float intensity, float time, bool lerp = false)
    {
        this.intensity = intensity;
        this.time = time;
        this.lerpShake = lerp;
    }
}
