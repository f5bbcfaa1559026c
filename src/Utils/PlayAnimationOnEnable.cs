/*
 * Plays the key animation delay seconds after each time the component is enabled; the call is
 * skipped when no controller is assigned.
 */
using UnityEngine;

namespace Utils
{
    public class PlayAnimationOnEnable : MonoBehaviour
    {
        [SerializeField]
        private AnimationController animationController;

        [SerializeField]
        private string key;

        [SerializeField]
        private float delay;
        
        private void OnEnable()
        {
            Invoke("PlayAnimation", delay);
        }

        private void PlayAnimation()
        {
            if(animationController != null)
            animationController.Play(key);
        }
    }
}
