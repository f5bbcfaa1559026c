/*
 * Each time a RoundCompletedEvent is raised while this component is enabled, plays one sound
 * chosen at random from the inspector list through the shared AudioManager.
 */
using System;
using UnityEngine;
using Utils;
using SimonSays;

/// <summary>
/// Plays a random sound out of the given array on the round being completed event.
/// </summary>
public class PlayRandomSoundOnRoundCompleted : MonoBehaviour
{
    [SerializeField]
    private Sound[] sounds;

    [SerializeField]
    private bool refreshSounds;

    private AudioManager audioManager;

    private void OnEnable()
    {
        GlobalEvents.AddListener<RoundCompletedEvent>(RoundCompletedEventHandler);
    }

    private void OnDisable()
    {
        GlobalEvents.RemoveListener<RoundCompletedEvent>(RoundCompletedEventHandler);
    }

    private void Awake()
    {
        audioManager = Dependencies.Get<AudioManager>();
    }

    private void RoundCompletedEventHandler(RoundCompletedEvent obj)
    {
        PlayRandomSound();
    }

    private void PlayRandomSound()
    {
        // The integer Range excludes its upper bound, so with 3 sounds the index is 0, 1 or 2. An
        // empty array throws on the lookup that follows.
        var random = UnityEngine.Random.Range(0, sounds.Length);
        audioManager.Play(sounds[random].Asset, false);
    }

    [ExecuteInEditMode]
    private void OnValidate()
    {
        // This inspector toggle works as a one-shot button: it copies each asset's name into its
        // label and then clears itself.
        if (refreshSounds)
        {
            for (int i = 0; i < sounds.Length; i++)
            {
                sounds[i].Name = sounds[i].Asset.name;
            }

            refreshSounds = false;
        }
    }

    [Serializable]
    private struct Sound
    {
        /// <summary>
        /// Name is only a label for the inspector and is never read when a sound plays.
        /// </summary>
        public string Name;
        public AudioAsset Asset;
    }
}
