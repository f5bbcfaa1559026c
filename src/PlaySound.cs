/*
 * Lets an object play a given AudioAsset through the scene's AudioManager.
 */
using UnityEngine;
using Utils;

public class PlaySound : MonoBehaviour
{
    private AudioManager audioManager;

    private void Awake()
    {
        audioManager = Dependencies.Get<AudioManager>();
    }

    public void Play(AudioAsset asset)
    {
        audioManager.Play(asset);
    }
}
