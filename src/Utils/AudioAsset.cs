/*
 * A sound as an asset: the clip it plays and whether it is music (background music loops and is
 * routed to the music group) or a sound effect. The AudioManager plays it.
 */
using UnityEngine;

namespace Utils
{
    public class AudioAsset : ScriptableObject
    {
        [SerializeField]
        private AudioClip clip;

        [SerializeField]
        private bool isMusic;

        public AudioClip Clip
        {
            get { return clip; }
        }

        public bool IsMusic
        {
            get { return isMusic; }
        }
    }
}
