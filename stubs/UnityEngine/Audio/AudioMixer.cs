// Stand-in for Unity's AudioMixer and AudioMixerGroup (UnityEngine.Audio), written for this project's
// scripts: no mixing. SetFloat stores a value under an exposed parameter's name and GetFloat reads
// it back. The host makes a mixer with `new AudioMixer()` and registers it as a resource.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        [SerializeField] private List<string> parameterNames = new List<string>();
        [SerializeField] private List<float> parameterValues = new List<float>();

        public bool SetFloat(string name, float value)
        {
            int index = parameterNames.IndexOf(name);
            if (index < 0)
            {
                parameterNames.Add(name);
                parameterValues.Add(value);
            }
            else
            {
                parameterValues[index] = value;
            }
            return true;
        }

        /// <summary>The value last set under name; false when none was.</summary>
        public bool GetFloat(string name, out float value)
        {
            int index = parameterNames.IndexOf(name);
            value = index < 0 ? 0f : parameterValues[index];
            return index >= 0;
        }
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer;
    }
}
