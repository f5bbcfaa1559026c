/*
 * Plays a random entry from the sounds array, without looping, whenever a WrongButtonPressedEvent
 * arrives while this component is enabled; the audio manager is fetched once in Awake.
 */
using System;
using UnityEngine;
using Utils;
using SimonSays;

public class PlayRandomSoundOnWrongButtonPressed : MonoBehaviour
{
    [SerializeField]
    private Sound[] sounds;

    [SerializeField]
    private bool refreshSounds;

    private AudioManager audioManager;

    private void OnEnable()
    {
        GlobalEvents.AddListener<WrongButtonPressedEvent>(WrongButtonPressedEventHandler);
    }

    private void OnDisable()
    {
        GlobalEvents.RemoveListener<WrongButtonPressedEvent>(WrongButtonPressedEventHandler);
    }

    private void Awake()
    {
        audioManager = Dependencies.Get<AudioManager>();
    }

    private void WrongButtonPressedEventHandler(WrongButtonPressedEvent obj)
    {
        PlayRandomSound();
    }

    private void PlayRandomSound()
    {
        // The upper bound is exclusive, so every entry can be chosen; with 4 sounds the index is 0
        // to 3.
        var random = UnityEngine.Random.Range(0, sounds.Length);
        audioManager.Play(sounds[random].Asset, false);
    }

    [ExecuteInEditMode]
    private void OnValidate()
    {
        // When ticked in the inspector, copies each asset's name into its Name label and then
        // unticks itself.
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
        public string Name;
        public AudioAsset Asset;
    }
}
