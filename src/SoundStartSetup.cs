using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Sets the start sound the way the player previously left them.
/// </summary>
public class SoundStartSetup : MonoBehaviour 
{
    [SerializeField]
    private AudioMixer audioMixer;

	/// <summary>
	/// Sets the sound the way the player previously set it. Changes the sound if needed.
	/// </summary>
	private void Start()
	{
		if (PlayerPrefs.GetInt("MusicVolume") == 1)
		{
			audioMixer.SetFloat("MusicGroup", -80f);
		}

		if (PlayerPrefs.GetInt("SFXVolume") == 1)
		{
			audioMixer.SetFloat("SFXGroup", -80f);
		}
	}
}
