/*
 * Shrinks a particle system's shape radius toward a target once any listed FollowPathParticles
 * fires its trigger event. It restores the radius recorded on enable when one of them reports
 * arrival. The event handlers only set a shared flag, and Update polls that flag every frame.
 */
using UnityEngine;

public class ChangeParticleRadiusOnFollow : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem  system;
    [SerializeField]
    private FollowPathParticles[] follows;
    [SerializeField]
    private float radius;
    [SerializeField]
    private float speed;

    /// <summary>
    /// Captured in OnEnable and written back by Arrived.
    /// </summary>
    private float   oldRadius;
    private bool    triggered = false;

    private void OnEnable()
    {
        oldRadius = system.shape.radius;

        foreach(FollowPathParticles follow in follows)
        {
            follow.onParticleFollowTriggered+=Trigger;
            follow.onParticlesArrived+=Arrived;
        }
    }

    private void OnDisable()
    {
        foreach(FollowPathParticles follow in follows)
        {
            follow.onParticleFollowTriggered-=Trigger;
            follow.onParticlesArrived-=Arrived;
        }
    }

    private void Trigger()
    {
        triggered = true;
    }
    private void Arrived()
    {
        triggered = false;
        var shape = system.shape;
        shape.radius = oldRadius;
    }

    void Update()
    {
        if(triggered)
        {
            // Only shrinking is handled: if the target is not below the current radius, the else
            // branch clears the flag on the first frame.
            if(system.shape.radius > radius)
            {
                var shape = system.shape;
                // Lerp covers the fraction speed*deltaTime of the remaining gap each frame, e.g.
                // speed 2 at 0.02 s per frame closes 4% of the gap per frame.
                shape.radius = Mathf.Lerp(system.shape.radius, radius, speed*Time.deltaTime);
            }
            else
            {
                if(triggered)
                    triggered = false;
            }
        }
    }
}
