/*
 * Schedules the configured sound after delay seconds for every TapButtonEvent that names the
 * configured SSButton, or for every such event, with a warning, when no button is assigned.
 * SetAudioAsset lets another component replace the clip, and there is no getter.
 */
using System;
using UnityEngine;

namespace SimonSays
{
    /// <summary>
    /// Plays a sound on the given button, botton is not required.
    /// </summary>
    public class PlaySoundOnTapButton : MonoBehaviour
    {
        [SerializeField]
        private Data sound;

        [SerializeField]
        private SSButton button;

        [SerializeField]
        private float delay;

        private Utils.AudioManager audioManager;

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
            Utils.GlobalEvents.AddListener<TapButtonEvent>(OnTapButtonEvent);
        }

        protected void OnDisable()
        {
            Utils.GlobalEvents.RemoveListener<TapButtonEvent>(OnTapButtonEvent);
        }

        private void OnTapButtonEvent(TapButtonEvent evt)
        {
            if (button == null)
            {
                Debug.LogWarning("[PlaySoundOnTapButton] Button is not filled in correctly playing sound without target in: " + delay + " seconds");
                // Invoke is string-based, so the name must keep matching PlaySound exactly.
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
            // Reads sound.audioAsset at play time, so a swap made during the delay is the clip
            // that is heard.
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
