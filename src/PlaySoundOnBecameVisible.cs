/*
 * Every frame, unless MainMenuButton.buttonClicked is set, each entry whose renderer is visible to
 * any camera gets its volume set from its horizontal distance to cam, and its sound starts if it
 * is not already playing. An entry that is not visible has its sound stopped and its channel
 * dropped. Disabling the component stops every entry that is still playing.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Plays a sound if the object becomes visible
/// </summary>
public class PlaySoundOnBecameVisible : MonoBehaviour
{
    [SerializeField]
    private Camera cam;

    [SerializeField]
    private AudioMixer audioMixer;

    [SerializeField]
    private Data[] data;

    private Utils.AudioManager audioManager;

    private void Awake()
    {
        audioManager = Utils.Dependencies.Get<Utils.AudioManager>();
    }

    private void Update()
    {
        if (!MainMenuButton.buttonClicked)
        {
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i].meshRenderer.isVisible)
                {
                    var volume = CalculateVolume(data[i].meshRenderer.transform);

                    // On the first visible frame the channel is still null, so the computed volume
                    // only applies from the next frame on.
                    if (data[i].channel != null)
                    {
                        data[i].channel.Volume = volume;
                    }

                    if (!audioManager.IsPlaying(data[i].asset))
                    {
                        // The channel returned by Play is kept so later frames can change its
                        // volume.
                        data[i].channel = audioManager.Play(data[i].asset, data[i].loop);
                    }
                }
                else if (audioManager.IsPlaying(data[i].asset))
                {
                    audioManager.Stop(data[i].asset);
                    data[i].channel = null;
                }
            }
        }
    }

    private float CalculateVolume(Transform target)
    {
        // Both positions are projected through Camera.main, even though the reference point is
        // cam's position.
        Vector3 cameraViewpoint = Camera.main.WorldToViewportPoint(cam.transform.position);
        Vector3 targetViewpoint = Camera.main.WorldToViewportPoint(target.transform.position);

        float dx = Mathf.Abs(cameraViewpoint.x - targetViewpoint.x);
        dx = dx * 2;

        // Volume falls off linearly with the horizontal viewport gap: a gap of 0.1 gives 0.8, and
        // any gap of 0.5 or more gives 0.
        float distance = 1 - dx;

        if (distance > 1)
        {
            distance = 1;
        }
        else if (distance < 0)
        {
            distance = 0;
        }

        return distance;
    }

    private void OnDisable()
    {
        for (int i = 0; i < data.Length; i++)
        {
            if (audioManager.IsPlaying(data[i].asset))
            {
                audioManager.Stop(data[i].asset);
                data[i].channel = null;
            }
        }
    }

    [Serializable]
    private struct Data
    {
        public string name;
        public MeshRenderer meshRenderer;
        public Utils.AudioAsset asset;
        public bool loop;
        public Utils.AudioChannel channel;
    }
}
