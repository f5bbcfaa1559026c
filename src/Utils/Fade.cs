/*
 * A full-screen cover that fades. Start moves the cover's alpha from where it is to destAlpha over
 * the given seconds (and, with fadeAudio, the listener's volume to 1 - alpha), then raises
 * onFadeCompleteEvent once; a handler may swap handlers and Start again. A hidden object of its own
 * carries the cover and drives the fade each frame, so the fade goes on when the object that made
 * it is hidden. Dispose removes the cover.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Utils
{
    public class Fade
    {
        public event Action onFadeCompleteEvent;

        private Image cover;
        private float startAlpha;
        private float destAlpha;
        private float seconds;
        private float elapsed;
        private bool fadeAudio;
        private bool fading;

        public Fade()
        {
            GameObject coverObject = new GameObject("Fade");
            cover = coverObject.AddComponent<Image>();
            cover.color = new Color(0f, 0f, 0f, 0f);
            coverObject.AddComponent<Driver>().fade = this;
        }

        public float Alpha
        {
            get
            {
                return cover.color.a;
            }
            set
            {
                Color color = cover.color;
                color.a = value;
                cover.color = color;
            }
        }

        public void Start(float destAlpha, float seconds, bool fadeAudio)
        {
            this.startAlpha = Alpha;
            this.destAlpha = destAlpha;
            this.seconds = seconds;
            this.fadeAudio = fadeAudio;
            elapsed = 0f;
            fading = true;
        }

        public void Dispose()
        {
            fading = false;
            UnityEngine.Object.Destroy(cover.gameObject);
        }

        private void Update()
        {
            if (!fading)
            {
                return;
            }

            elapsed += Time.deltaTime;
            Alpha = elapsed < seconds ? Mathf.Lerp(startAlpha, destAlpha, elapsed / seconds) : destAlpha;
            if (fadeAudio)
            {
                AudioListener.volume = 1f - Alpha;
            }

            if (elapsed >= seconds)
            {
                // Cleared before the handlers run, so a handler's Start goes on in the next frames.
                fading = false;
                if (onFadeCompleteEvent != null)
                {
                    onFadeCompleteEvent();
                }
            }
        }

        private class Driver : MonoBehaviour
        {
            public Fade fade;

            private void Update()
            {
                fade.Update();
            }
        }
    }
}
