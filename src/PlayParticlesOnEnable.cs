using UnityEngine;

public class PlayParticlesOnEnable : MonoBehaviour
{
    /// <summary>
    /// The particle system that will be played.
    /// </summary>
    [SerializeField]
    private ParticleSystem particles;

    /// <summary>
    /// Automatic set of the particlesystem
    /// </summary>
    private void Reset()
    {
        particles = GetComponent<ParticleSystem>();
    }

    /// <summary>
    /// Play the particle sytem on enabling the object
    /// </summary>
    private void OnEnable()
    {
        particles.Play();
    }
}
