/*
 * Plays AudioAssets on AudioSources of its own object: a source that has finished is reused,
 * otherwise one is added. Music goes to the music mixer group and sound effects to the SFX group,
 * so the mixer settings (SoundStartSetup, MusicMuzzler) apply to them. Done once it has woken.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

namespace Utils
{
    public class AudioManager : MonoBehaviour, IInitializer
    {
        [SerializeField]
        private AudioMixerGroup musicGroup;

        [SerializeField]
        private AudioMixerGroup sfxGroup;

        // One channel per source, the last sound given to it.
        private List<AudioChannel> channels = new List<AudioChannel>();

        public bool Done
        {
            get;
            private set;
        }

        private void Awake()
        {
            Done = true;
        }

        /// <summary>
        /// Plays the asset's clip and returns the channel playing it.
        /// </summary>
        public AudioChannel Play(AudioAsset asset, bool loop = false)
        {
            AudioSource source = null;

            for (int i = 0; i < channels.Count; i++)
            {
                if (!channels[i].IsPlaying)
                {
                    source = channels[i].Source;
                    channels[i].Release();
                    channels.RemoveAt(i);
                    break;
                }
            }

            if (source == null)
            {
                source = gameObject.AddComponent<AudioSource>();
            }

            source.clip = asset.Clip;
            source.loop = loop;
            source.volume = 1f;
            source.outputAudioMixerGroup = asset.IsMusic ? musicGroup : sfxGroup;
            source.Play();

            AudioChannel channel = new AudioChannel(asset, source);
            channels.Add(channel);
            return channel;
        }

        public bool IsPlaying(AudioAsset asset)
        {
            foreach (AudioChannel channel in channels)
            {
                if (channel.Asset == asset && channel.IsPlaying)
                {
                    return true;
                }
            }
            return false;
        }

        public void Stop(AudioAsset asset)
        {
            StopWhere(channel => channel.Asset == asset);
        }

        /// <summary>
        /// Stops every sound whose asset has this name.
        /// </summary>
        public void Stop(string name)
        {
            StopWhere(channel => channel.Asset.name == name);
        }

        /// <summary>
        /// Stops the sound effects, the music, or both.
        /// </summary>
        public void StopAll(bool sfx, bool music)
        {
            StopWhere(channel => channel.Asset.IsMusic ? music : sfx);
        }

        private void StopWhere(Predicate<AudioChannel> match)
        {
            foreach (AudioChannel channel in channels)
            {
                if (match(channel))
                {
                    channel.Stop();
                }
            }
        }
    }
}
