/*
 * Plays a particle system, after an optional delay and with a percentage chance, when the game
 * shows the assigned button. It can also stop the system when another button is shown or a round
 * completes.
 */
using UnityEngine;

namespace SimonSays
{
    public class PlayParticlesOnShowButton : MonoBehaviour
    {
        [SerializeField] private SSButton simonSaysButton;
        [SerializeField] private ParticleSystem particles;
        [SerializeField] private float showDelay;
        [SerializeField] private bool stopOnNewButton;
        [SerializeField] private bool stopOnNewRound;

        [Range(0, 100)]
        [SerializeField] private int chanceToShow = 100; 

        private void Reset()
        {
            particles = GetComponent<ParticleSystem>();
        }

        private void OnEnable()
        {
            Utils.GlobalEvents.AddListener<ShowButtonEvent>(ShowButtonEventHandler);

            // stopOnNewRound is read again in OnDisable, so it must not change while the component
            // is enabled, or this listener won't be removed there.
            if (stopOnNewRound)
            {
                Utils.GlobalEvents.AddListener<RoundCompletedEvent>(RoundCompletedEventHandler);
            }
        }

        private void OnDisable()
        {
            Utils.GlobalEvents.RemoveListener<ShowButtonEvent>(ShowButtonEventHandler);

            if (stopOnNewRound)
            {
                Utils.GlobalEvents.RemoveListener<RoundCompletedEvent>(RoundCompletedEventHandler);
            }
        }

        private void ShowButtonEventHandler(ShowButtonEvent obj)
        {
            if (obj.Button == simonSaysButton)
            {
                // Random.Range(0, 100) yields 0 to 99, so 100 always plays, 0 never plays and 30
                // plays on roughly 30% of shows.
                if (Random.Range(0, 100) < chanceToShow) Invoke("PlayParticles", showDelay);
            }
            else
            {
                if (stopOnNewButton)
                {
                    // Stopping doesn't cancel a pending PlayParticles invoke, so a delayed play
                    // can still start afterwards.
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
