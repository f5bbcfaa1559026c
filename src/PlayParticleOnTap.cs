/*
 * Plays the assigned particle system whenever the base Tap reports a tap.
 */
using UnityEngine;

public class PlayParticleOnTap : Utils.Tap
{
    [SerializeField] private ParticleSystem particle;

    protected override void OnTap()
    {
        base.OnTap();
        particle.Play();
    }
}
