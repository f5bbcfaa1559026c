/*
 * Counts RoundCompletedEvents since the last StartGameEvent. On reaching roundToUpgrade, it
 * doubles each listed particle system's emission rate and enlarges its start size by 25%, at most
 * once per count.
 */
using UnityEngine;
using Utils;

namespace SimonSays
{
    public class UpgradeParticlesOnRound : MonoBehaviour
    {
        [SerializeField]
        private ParticleSystem[] particles;
        [SerializeField]
        private int roundToUpgrade = 12;

        /// <summary>
        /// Reset only by StartGameEvent, so rounds completed before any start event also count.
        /// </summary>
        private int round;

        private void OnEnable()
        {
            GlobalEvents.AddListener<StartGameEvent>(OnStartGameEvent);
            GlobalEvents.AddListener<RoundCompletedEvent>(RoundCompletedEventHandler);
        }   
        private void OnDisable()
        {
            GlobalEvents.RemoveListener<StartGameEvent>(OnStartGameEvent);
            GlobalEvents.RemoveListener<RoundCompletedEvent>(RoundCompletedEventHandler);
        }

        private void OnStartGameEvent(StartGameEvent evt)
        {
            round = 0;
        }

        private void RoundCompletedEventHandler(RoundCompletedEvent evt)
        {
            round++;
            // Equality rather than >= means later rounds don't upgrade again until a
            // StartGameEvent resets the count.
            if(round == roundToUpgrade)
            {
                foreach(ParticleSystem system in particles)
                {
                    var emission = system.emission;
                    // The new rate is a constant twice the old curve's constantMax, e.g. 10
                    // becomes 20; a non-constant rate curve is replaced by that constant.
                    emission.rate = new ParticleSystem.MinMaxCurve(emission.rate.constantMax * 2f);

                    // Start size 0.4 becomes 0.5.
                    system.startSize *= 1.25f;
                }
            }
        }
    }
}
