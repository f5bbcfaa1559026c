/*
 * Counts completion signals for a game board and, once enough have arrived, ends the board.
 * Signals come from animation start or stop events on the configured local event channels, or from
 * direct calls to CompletedGameboard. When the required count is reached it disables the back
 * button, muzzles background music, plays an optional completion sound and schedules a fade. The
 * fade runs in two stages: a fade to 1 over 0.5 seconds, then, when that ends, a music reset, a
 * fade back to 0 and the global board-completion event. The fade is disposed when the second stage
 * ends. The audio manager is looked up in Start, so with a completion sound set, completion must
 * not happen before Start has run.
 */
using UnityEngine;
using Utils;

public class GeneralGameboardFunctions : MonoBehaviour
{
    /// <summary>
    /// Channels watched for animation events; the array must be assigned, because OnEnable and
    /// OnDisable read its Length.
    /// </summary>
    [SerializeField]
    private Utils.LocalEvents[] localEvents;

    [SerializeField]
    private int completeEventsRequired = 1;

    [SerializeField]
    private bool logStopEvents;

    [SerializeField]
    private bool logStartEvents;

    [SerializeField]
    private Utils.AudioAsset completionAudioAsset;

    [SerializeField]
    private float completionDelay;

    /// <summary>
    /// Never reset within this component; only the signal that meets the threshold ends the board,
    /// so further signals change nothing.
    /// </summary>
    private int currentCompleteEvents;

    private Utils.AudioManager manager;

    private string disableBackButtonEvent = "Disable";

    private string musicMuzzleEvent = "Muzzle";

    private string musicResetEvent = "Reset";
    private Utils.Fade fade;

    private void Start()
    {
        this.manager = Utils.Dependencies.Get<Utils.AudioManager>();
    }

    protected void OnEnable()
    {
        // Both listeners go on every channel, and OnDisable removes the same pair, so a disabled
        // component receives no signals.
        for (int i = 0; i < this.localEvents.Length; i++)
        {
            this.localEvents[i].AddListener<Utils.AnimationStartEvent>(AnimationStartEvents);
            this.localEvents[i].AddListener<Utils.AnimationStopEvent>(AnimationStopEvents);
        }
    }

    protected void OnDisable()
    {
        for (int i = 0; i < this.localEvents.Length; i++)
        {
            this.localEvents[i].RemoveListener<Utils.AnimationStartEvent>(AnimationStartEvents);
            this.localEvents[i].RemoveListener<Utils.AnimationStopEvent>(AnimationStopEvents);
        }
    }

    private void AnimationStopEvents(Utils.AnimationStopEvent evt)
    {
        if (this.logStopEvents == true)
        {
            UnityEngine.Debug.Log("[Animation Stop Event] " + evt.Key);
        }

        // Only the key CompletedGameboard counts as a signal; other keys are only logged when
        // logging is on.
        switch (evt.Key)
        {
            case "CompletedGameboard":
                CompletedGameboard();
                break;
        }
    }

    private void AnimationStartEvents(Utils.AnimationStartEvent evt)
    {
        if (this.logStartEvents == true)
        {
            UnityEngine.Debug.Log("[Animation Start Event] " + evt.Key);
        }

        // A start event with this key counts just like a stop event, so one animation that raises
        // both adds two signals.
        switch (evt.Key)
        {
            case "CompletedGameboard":
                CompletedGameboard();
                break;
        }
    }

    public void CompletedGameboard()
    {
        currentCompleteEvents++;

        // Example: with completeEventsRequired 2, the first signal only raises the count to 1, and
        // the second reaches 2 and runs the completion steps.
        if (currentCompleteEvents == completeEventsRequired)
        {
            GlobalEvents.Invoke(new Utils.BackButtonCompletionEvent(this.disableBackButtonEvent));

            GlobalEvents.Invoke(new Utils.MuzzleBackgroundMusicEvent(musicMuzzleEvent));
            if (this.completionAudioAsset != null)
            {
                this.manager.Play(this.completionAudioAsset);
            }
            // Invoke looks the method up by name and calls FadeOut after completionDelay seconds,
            // so renaming FadeOut without changing this string stops the fade.
            Invoke("FadeOut", this.completionDelay);
        }
    }

    private void FadeOut()
    {
        this.fade = new Utils.Fade();
        this.fade.Start(1f, 0.5f, true);
        fade.onFadeCompleteEvent += SendCompleteEvent;
    }

    private void SendCompleteEvent()
    {
        GlobalEvents.Invoke(new MuzzleBackgroundMusicEvent(musicResetEvent));
        // Handlers are swapped before the second stage starts, so its completion disposes the fade
        // instead of running this method again.
        this.fade.onFadeCompleteEvent -= SendCompleteEvent;
        this.fade.Start(0f, 0.5f, true);
        this.fade.onFadeCompleteEvent += DisposeFadeEvent;
        GlobalEvents.Invoke(new Utils.GameboardCompletionEvent());
    }

    private void DisposeFadeEvent()
    {
        this.fade.Dispose();
    }
}
