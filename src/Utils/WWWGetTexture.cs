/*
 * Downloads an image with WWW in a coroutine. IsDownloading holds from SetSavedTexture until the
 * download ends; GetTexture then gives the image, or null when the download failed.
 */
using System.Collections;
using UnityEngine;

namespace Utils
{
    public class WWWGetTexture : MonoBehaviour
    {
        private Texture2D texture;

        public bool IsDownloading
        {
            get;
            private set;
        }

        public void SetSavedTexture(string url)
        {
            IsDownloading = true;
            texture = null;
            StartCoroutine(Download(url));
        }

        public Texture2D GetTexture()
        {
            return texture;
        }

        private IEnumerator Download(string url)
        {
            WWW www = new WWW(url);

            while (!www.isDone)
            {
                yield return null;
            }

            if (string.IsNullOrEmpty(www.error))
            {
                texture = www.texture;
            }

            IsDownloading = false;
        }
    }
}
