/*
 * Listens for AnimationEvent messages sent through GlobalEvents and plays the first data entry
 * whose name equals the event's Name.
 */
using System;
using UnityEngine;

namespace Utils
{
    /// <summary>
    /// Plays sound on a specific animation event in a animator
    /// </summary>
    public class PlaySoundOnAnimationEvent : MonoBehaviour
    {
        [SerializeField]
        private Data[] data;

        [SerializeField]
        private bool resetNames;

        private AudioManager audioManager;

        protected void Awake()
        {
            audioManager = Dependencies.Get<AudioManager>();
        }

        protected void OnEnable()
        {
            GlobalEvents.AddListener<AnimationEvent>(OnAnimationEvent);
        }

        protected void OnDisable()
        {
            GlobalEvents.RemoveListener<AnimationEvent>(OnAnimationEvent);
        }

        private void OnAnimationEvent(AnimationEvent evt)
        {
            foreach (var item in data)
            {
                // The comparison is ordinal and case-sensitive, and break means only the first of
                // several entries with the same name plays. An entry with a null name throws.
                if (item.name.Equals(evt.Name))
                {
                    audioManager.Play(item.audioAsset, false);
                    break;
                }
            }
        }

        [ExecuteInEditMode]
        private void OnValidate()
        {
            if (resetNames)
            {
                for (int i = 0; i < data.Length; i++)
                {
                    // After this reset each entry's name is its asset's name, so events must then
                    // carry those asset names to match.
                    data[i].name = data[i].audioAsset.name;
                }

                resetNames = false;
            }
        }

        /// <summary>
        /// The data used by this system
        /// </summary>
        [Serializable]
        private struct Data
        {
            public string name;
            public AudioAsset audioAsset;
        }
    }
}
