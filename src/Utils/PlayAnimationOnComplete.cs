/*
 * Chains animations: when its entry's animation completes, the controller plays the animation with
 * this key. SetKey changes the key at run time (free-play mode swaps it and puts it back).
 */
using UnityEngine;

namespace Utils
{
    public class PlayAnimationOnComplete : AnimationComponent
    {
        [SerializeField]
        private string key;

        public string Key
        {
            get
            {
                return key;
            }
        }

        public void SetKey(string key)
        {
            this.key = key;
        }

        public override void OnStop(AnimationController animationController, IEventDispatcher eventDispatcher)
        {
            animationController.Play(key);
        }
    }
}
