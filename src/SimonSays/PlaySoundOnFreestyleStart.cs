/*
 * Plays the asset, looping if loop is set, when a StartFreestyleEvent arrives, and stops it on a
 * StopFreestyleEvent. The audio manager is fetched in OnEnable before the listeners are added, so
 * both handlers always have it.
 */
using UnityEngine;
using Utils;

namespace SimonSays
{
    public class PlaySoundOnFreestyleStart : MonoBehaviour
    {
        [SerializeField]
        private AudioAsset asset;

        [SerializeField]
        private bool loop;

        private AudioManager audioManager;

        private void OnEnable()
        {
            audioManager = Dependencies.Get<AudioManager>();

            GlobalEvents.AddListener<StartFreestyleEvent>(OnStartFreeStyleEvent);
            GlobalEvents.AddListener<StopFreestyleEvent>(OnStopFreeStyleEvent);
        }

        private void OnDisable()
        {
            GlobalEvents.RemoveListener<StartFreestyleEvent>(OnStartFreeStyleEvent);
            GlobalEvents.RemoveListener<StopFreestyleEvent>(OnStopFreeStyleEvent);
        }

        private void OnStartFreeStyleEvent(StartFreestyleEvent evt)
        {
            audioManager.Play(asset, loop);
        }

        private void OnStopFreeStyleEvent(StopFreestyleEvent evt)
        {
            audioManager.Stop(asset);
        }
    }
}
