/*
 * Plays a particle system after showDelay whenever the assigned button is tapped. It can also stop
 * the system when a different button is tapped or a round completes.
 */
using UnityEngine;

namespace SimonSays
{
    public class PlayParticlesOnTapButton : MonoBehaviour
    {
        [SerializeField] private SSButton simonSaysButton;
        [SerializeField] private ParticleSystem particles;
        [SerializeField] private float showDelay;
        [SerializeField] private bool stopOnNewButton;
        [SerializeField] private bool stopOnNewRound;

        private void Reset()
        {
            particles = GetComponent<ParticleSystem>();
        }

        private void OnEnable()
        {
            Utils.GlobalEvents.AddListener<TapButtonEvent>(TapButtonEventHandler);

            // The same flag is checked in OnDisable to remove this listener, so its value must
            // stay the same while the component is enabled.
            if (stopOnNewRound)
            {
                Utils.GlobalEvents.AddListener<RoundCompletedEvent>(RoundCompletedEventHandler);
            }
        }

        private void OnDisable()
        {
            Utils.GlobalEvents.RemoveListener<TapButtonEvent>(TapButtonEventHandler);

            if (stopOnNewRound)
            {
                Utils.GlobalEvents.RemoveListener<RoundCompletedEvent>(RoundCompletedEventHandler);
            }
        }

        private void TapButtonEventHandler(TapButtonEvent obj)
        {
            if (obj.Button == simonSaysButton)
            {
                // Each matching tap schedules its own invoke, so several taps within the delay
                // queue several Play calls.
                Invoke("PlayParticles", showDelay);
            }
            else
            {
                if (stopOnNewButton)
                {
                    // This doesn't cancel a scheduled PlayParticles, which can restart the system
                    // after this stop.
                    StopParticles();
                }
            }
        }

        private void RoundCompletedEventHandler(RoundCompletedEvent obj)
        {
            StopParticles();
        }

        private void PlayParticles()
        {
            particles.Play(true);
        }

        private void StopParticles()
        {
            particles.Stop();
        }
    }
}
