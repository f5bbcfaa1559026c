/*
 * Plays its AudioAsset through the AudioManager each time the object is enabled, looping it when
 * it is music. Stop ends it again.
 */
using UnityEngine;

namespace Utils
{
    public class PlaySoundOnEnable : MonoBehaviour
    {
        [SerializeField]
        private AudioAsset asset;

        private AudioManager audioManager;

        private void OnEnable()
        {
            audioManager = Dependencies.Get<AudioManager>();
            audioManager.Play(asset, asset.IsMusic);
        }

        public void Stop()
        {
            audioManager.Stop(asset);
        }
    }
}
