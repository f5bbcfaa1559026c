// Stand-in for Unity's AudioSource and AudioListener (UnityEngine), written for this project's
// scripts: no sound is made; Play prints the clip's name. A source plays its clip from Play for
// the clip's length of game time (divided by pitch), or until Stop when it loops; a disabled source
// or one on an inactive object has stopped.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public Audio.AudioMixerGroup outputAudioMixerGroup;

        private bool playing;
        private float startTime;     // Time.time when Play was called

        public bool isPlaying
        {
            get
            {
                if (playing && (!isActiveAndEnabled || !loop && Time.time - startTime >= Duration()))
                {
                    playing = false;
                }
                return playing;
            }
        }

        /// <summary>Starts the clip from its beginning; does nothing without a clip.</summary>
        public void Play()
        {
            if (clip == null)
            {
                return;
            }
            playing = true;
            startTime = Time.time;
            Console.WriteLine("[Sound] " + clip.name);
        }

        public void Stop()
        {
            playing = false;
        }

        // Game-time seconds one pass of the clip lasts.
        private float Duration()
        {
            if (pitch == 0f)
            {
                return float.PositiveInfinity;
            }
            return clip.length / System.Math.Abs(pitch);
        }
    }

    public static class AudioListener
    {
        /// <summary>The master volume, 0 to 1.</summary>
        public static float volume = 1f;
    }
}
