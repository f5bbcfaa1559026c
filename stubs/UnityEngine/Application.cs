// Stand-in for Unity's Application (UnityEngine), written for this project's scripts: the frame rate
// setting, OpenURL (printed and kept in OpenedUrls), Quit (sets QuitRequested) and the system
// language, which the host sets (English by default).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate = -1;

        /// <summary>The language the game sees; the host sets it.</summary>
        public static SystemLanguage systemLanguage = SystemLanguage.English;

        /// <summary>Every address OpenURL was given, oldest first.</summary>
        public static List<string> OpenedUrls = new List<string>();

        /// <summary>True once Quit has been called.</summary>
        public static bool QuitRequested;

        public static void OpenURL(string url)
        {
            Console.WriteLine("[Application] OpenURL: " + url);
            OpenedUrls.Add(url);
        }

        public static void Quit()
        {
            Console.WriteLine("[Application] Quit");
            QuitRequested = true;
        }

        /// <summary>
        /// Back to the start state (World.Reset): no URLs opened, no quit, English, no frame rate set;
        /// with it the other engine-wide settings go back too: the 1280 x 720 screen and the
        /// listener's full volume.
        /// </summary>
        internal static void ResetState()
        {
            targetFrameRate = -1;
            systemLanguage = SystemLanguage.English;
            OpenedUrls.Clear();
            QuitRequested = false;
            Screen.width = 1280;
            Screen.height = 720;
            AudioListener.volume = 1f;
        }
    }
}
