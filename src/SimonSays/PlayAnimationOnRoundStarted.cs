/*
 * Plays one fixed animation on the controller each time a RoundCompletedEvent is raised. It
 * subscribes in OnEnable and unsubscribes in OnDisable, so disabled instances stay silent.
 */
using UnityEngine;

namespace SimonSays
{
    public class PlayAnimationOnRoundStarted : MonoBehaviour
    {
        [SerializeField] private Utils.AnimationController animationController;

        [SerializeField] private string animationName;

        private void OnEnable()
        {
            Utils.GlobalEvents.AddListener<RoundCompletedEvent>(OnRoundCompletedEventHandler);
        }

        private void OnDisable()
        {
            Utils.GlobalEvents.RemoveListener<RoundCompletedEvent>(OnRoundCompletedEventHandler);
        }

        private void OnRoundCompletedEventHandler(RoundCompletedEvent evt)
        {
            animationController.Play(animationName);
        }
    }
}
