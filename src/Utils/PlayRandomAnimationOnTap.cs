/*
 * Plays a random key on the controller for each tap. It either avoids an immediate repeat,
 * retrying recursively when there is more than one key, or, in isGB5FishGame mode, caps how often
 * keys[1] plays.
 */
using UnityEngine;

namespace Utils
{
    public class PlayRandomAnimationOnTap : Tap
    {
        [SerializeField]
        private string[] keys;

        [SerializeField]
        private AnimationController animController;

        [SerializeField]
        private int maxWrongCatches;

        private int currentWrongCatches;

        [SerializeField]
        private bool isGB5FishGame;

        string previousKey = null;

        protected override void OnTap()
        {
            string key = keys[Random.Range(0, keys.Length)];

            if (isGB5FishGame) 
            {
                // keys[1] may play maxWrongCatches times; with 2, its third and later picks play
                // keys[0] instead. This mode needs at least two keys.
                if (key == keys[1])
                {
                    if (currentWrongCatches >= maxWrongCatches) 
                        key = keys[0];
                    
                    currentWrongCatches ++;
                }

                animController.Play(key);
                return;
            } 

            if (previousKey == key && keys.Length > 1) 
            {
                OnTap();
                return;
            }
            
            previousKey = key;
            animController.Play(key);
        }
    }
}
