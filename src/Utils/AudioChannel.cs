/*
 * One sound that the AudioManager plays: the asset and the AudioSource playing it. Once the
 * manager hands that source to another sound, the channel lets go of it and its Volume no longer
 * changes anything.
 */
using UnityEngine;

namespace Utils
{
    public class AudioChannel
    {
        private AudioSource source;

        internal AudioChannel(AudioAsset asset, AudioSource source)
        {
            Asset = asset;
            this.source = source;
        }

        public AudioAsset Asset
        {
            get;
            private set;
        }

        internal AudioSource Source
        {
            get { return source; }
        }

        public float Volume
        {
            get { return source != null ? source.volume : 0f; }
            set
            {
                if (source != null)
                {
                    source.volume = value;
                }
            }
        }

        internal bool IsPlaying
        {
            get { return source != null && source.isPlaying; }
        }

        internal void Stop()
        {
            if (source != null)
            {
                source.Stop();
            }
        }

        /// <summary>
        /// Called by the AudioManager when the source goes to another sound.
        /// </summary>
        internal void Release()
        {
            source = null;
        }
    }
}
