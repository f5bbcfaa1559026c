/*
 * On each enable, creates a new Fade set to beginAlpha and starts it toward destAlpha at speed,
 * optionally fading audio. It disposes that Fade when it reports completion.
 */
using UnityEngine;
using Utils;

public class StartFadeOnEnable : MonoBehaviour
{
    [SerializeField]
    private float destAlpha;
    [SerializeField]
    private float speed;
    [SerializeField]
    private float beginAlpha = 0f;
    [SerializeField]
    private bool fadeAudio = false;

    /// <summary>
    /// Replaced on every enable; DisposeFade acts on whichever Fade is current.
    /// </summary>
    private Fade fade;

    private void OnEnable()
    {
        fade = new Fade();
        fade.Alpha = beginAlpha;
        fade.Start(destAlpha, speed, fadeAudio);
        fade.onFadeCompleteEvent+=DisposeFade;
    }

    private void DisposeFade()
    {
        fade.Dispose();
    }
}
