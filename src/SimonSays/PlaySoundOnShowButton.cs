/*
 * When a ShowButtonEvent names the configured SSButton, schedules the sound to play after delay
 * seconds. With no button assigned, every such event schedules it and logs a warning. AudioAsset
 * and SetAudioAsset let another component read and swap the clip.
 */
using System;
using UnityEngine;

namespace SimonSays
{
    /// <summary>
    /// Plays a sound on the given button
    /// </summary>
    public class PlaySoundOnShowButton : MonoBehaviour
    {
        [SerializeField]
        private Data sound;

        [SerializeField]
        private SSButton button;

        [SerializeField]
        private float delay;

        private Utils.AudioManager audioManager;

        public Utils.AudioAsset AudioAsset
        {
            get { return sound.audioAsset; }
        }

        public void SetAudioAsset(Utils.AudioAsset asset)
        {
            sound.audioAsset = asset;
        }

        protected void Awake()
        {
            audioManager = Utils.Dependencies.Get<Utils.AudioManager>();
        }

        protected void OnEnable()
        {
            Utils.GlobalEvents.AddListener<ShowButtonEvent>(OnShowButtonEvent);
        }

        protected void OnDisable()
        {
            Utils.GlobalEvents.RemoveListener<ShowButtonEvent>(OnShowButtonEvent);
        }

        private void OnShowButtonEvent(ShowButtonEvent evt)
        {
            if (button == null)
            {
                Debug.LogWarning("[PlaySoundOnShowButton] Button is not filled in correctly playing sound without target in: " + delay + " seconds");
                // Invoke finds the method by its name, so renaming PlaySound breaks this call
                // without a compile error.
                Invoke("PlaySound", delay);
                return;
            }

            if (evt.Button == button)
            {
                Invoke("PlaySound", delay);
            }
        }

        private void PlaySound()
        {
            // The asset is read when the sound plays, not when it is scheduled, so a SetAudioAsset
            // call during the delay changes the clip that plays.
            audioManager.Play(sound.audioAsset, false);
        }

        /// <summary>
        /// The data used by this system
        /// </summary>
        [Serializable]
        private struct Data
        {
            public string name;
            public Utils.AudioAsset audioAsset;
        }
    }
}
