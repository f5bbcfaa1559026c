using UnityEngine;
using UnityEngine.Audio;
using Utils;

public class MusicMuzzler : MonoBehaviour
{
	private const string MIXER_PATH = "AudioMixer"; // the audiomixer resource location
	
	private AudioMixer audioMixer;                  // audiomixer class

    /// <summary>
    /// Adds the muzzle music event listener.
    /// </summary>
    protected void OnEnable()
    {
        Utils.GlobalEvents.AddListener<MuzzleBackgroundMusicEvent>(MusicMuzzleEvent);
    }

    /// <summary>
    /// Removes the music muzzle event listener.
    /// </summary>
    protected void OnDisable()
    {
        Utils.GlobalEvents.RemoveListener<MuzzleBackgroundMusicEvent>(MusicMuzzleEvent);
    }

	/// <summary>
	/// Method that responds to the events fired
	/// </summary>
	/// <param name="evt">Evt.</param>
	private void MusicMuzzleEvent(MuzzleBackgroundMusicEvent evt)
	{
        // if the audiomixer is not yet set load it
		if (audioMixer == null)
		{
			audioMixer = Resources.Load<AudioMixer>(MIXER_PATH);
		}

        // check if the sound is on
		if (PlayerPrefs.GetInt("SFXVolume") == 0)
		{
			// mute the sound
			if (evt.Key == "Muzzle")
			{
				audioMixer.SetFloat("MusicGroup", -20f);
			}

			// reset the event
			if (evt.Key == "Reset")
			{
				audioMixer.SetFloat("MusicGroup", 0f);
			}
		}
	}
}
