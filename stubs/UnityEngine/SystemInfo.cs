// Stand-in for Unity's SystemInfo (UnityEngine), written for this project's scripts: the model and
// operating system of the machine the program runs on.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class SystemInfo
    {
        /// <summary>The machine's product name where the system tells it, else its host name.</summary>
        public static string deviceModel
        {
            get
            {
                try
                {
                    string path = "/sys/devices/virtual/dmi/id/product_name";
                    if (File.Exists(path))
                    {
                        string model = File.ReadAllText(path).Trim();
                        if (model.Length > 0)
                        {
                            return model;
                        }
                    }
                }
                catch (Exception)
                {
                }
                return Environment.MachineName;
            }
        }

        public static string operatingSystem
        {
            get
            {
                return RuntimeInformation.OSDescription + (Environment.Is64BitOperatingSystem ? " 64bit" : " 32bit");
            }
        }
    }
}
