// Stand-in for Unity's WWW (UnityEngine), written for this project's scripts: EscapeURL, and a real
// download of the address given (file:// read from disk, http and https through HttpClient) that runs
// in the background. isDone turns true when it has finished; error is null on success; bytes and
// texture give the result.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        private static readonly HttpClient client = new HttpClient();

        private readonly Task<byte[]> download;
        private Texture2D downloadedTexture;

        public WWW(string url)
        {
            download = Download(url);
        }

        private static Task<byte[]> Download(string url)
        {
            return Task.Run(async () =>
            {
                Uri uri = new Uri(url);
                if (uri.IsFile)
                {
                    return await File.ReadAllBytesAsync(uri.LocalPath);
                }
                using (HttpResponseMessage response = await client.GetAsync(uri))
                {
                    if (!response.IsSuccessStatusCode)
                    {
                        throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase);
                    }
                    return await response.Content.ReadAsByteArrayAsync();
                }
            });
        }

        public bool isDone
        {
            get { return download.IsCompleted; }
        }

        /// <summary>Null while downloading or after success; the reason once it failed.</summary>
        public string error
        {
            get
            {
                if (!download.IsCompleted || !download.IsFaulted && !download.IsCanceled)
                {
                    return null;
                }
                Exception e = download.Exception == null ? null : download.Exception.GetBaseException();
                return e == null ? "Cancelled" : e.Message;
            }
        }

        /// <summary>The downloaded data; empty while downloading or after a failure.</summary>
        public byte[] bytes
        {
            get { return isDone && error == null ? download.Result : new byte[0]; }
        }

        /// <summary>
        /// The downloaded image as a texture of its size; as in Unity, data that is no PNG or JPEG
        /// image gives a small 8 x 8 placeholder texture.
        /// </summary>
        public Texture2D texture
        {
            get
            {
                if (downloadedTexture == null)
                {
                    Texture2D result = new Texture2D(8, 8);
                    result.LoadImage(bytes);
                    if (isDone)
                    {
                        downloadedTexture = result;
                    }
                    return result;
                }
                return downloadedTexture;
            }
        }

        /// <summary>Percent-encodes s as UTF-8 for a URL: letters, digits and -_.~ stay, a space becomes '+'.</summary>
        public static string EscapeURL(string s)
        {
            if (s == null)
            {
                return null;
            }
            StringBuilder result = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(s))
            {
                char c = (char)b;
                if (c >= 'a' && c <= 'z' || c >= 'A' && c <= 'Z' || c >= '0' && c <= '9' || c == '-' || c == '_' || c == '.' || c == '~')
                {
                    result.Append(c);
                }
                else if (c == ' ')
                {
                    result.Append('+');
                }
                else
                {
                    result.Append('%').Append(b.ToString("X2"));
                }
            }
            return result.ToString();
        }
    }
}
