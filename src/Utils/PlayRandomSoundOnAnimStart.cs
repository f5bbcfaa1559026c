/*
 * Plays one randomly chosen audio asset a fixed delay after its animation starts, using the
 * AudioManager fetched in Awake.
 */
using UnityEngine;
using System.Collections;

namespace Utils
{
    public class PlayRandomSoundOnAnimStart : AnimationComponent
    {
        private AudioManager audioManager;

        [SerializeField] private AudioAsset[] audioAssets;
        
        /// <summary>
        /// Delay.
        /// </summary>
        [SerializeField] private float delay;
        
        /// <summary>
        /// Awake this instance.
        /// </summary>
        void Awake() {
            audioManager = Dependencies.Get<AudioManager>();
        }
        
        public override void OnStart(AnimationController animationController, IEventDispatcher eventDispatcher) {
            // Each start runs its own coroutine, so starts closer together than delay queue one
            // sound per start.
            StartCoroutine(PlayMySound());
        }
        
        /// <summary>
        /// Plays my sound.
        /// </summary>
        IEnumerator PlayMySound() {
            yield return new WaitForSeconds(delay);
            audioManager.Play(audioAssets[Random.Range(0, audioAssets.Length)], false);
        }
    }
}
