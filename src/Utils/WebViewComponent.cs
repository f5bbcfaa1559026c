/*
 * Shows a web page in the in-app web view; here the page is opened with Application.OpenURL.
 * Opening raises WebViewEvent("Open") and closing raises WebViewEvent("Closed"), which lock and
 * unlock the back button and the exit key meanwhile.
 */
using UnityEngine;

namespace Utils
{
    public class WebViewComponent : MonoBehaviour
    {
        public string url;

        public void ShowPage()
        {
            Application.OpenURL(url);
            GlobalEvents.Invoke(new WebViewEvent("Open"));
        }

        /// <summary>
        /// Closes the web view, as its close button does.
        /// </summary>
        public void Close()
        {
            GlobalEvents.Invoke(new WebViewEvent("Closed"));
        }
    }
}
