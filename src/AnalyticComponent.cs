/*
 * Sends analytics hits for one screen. When the component is enabled and tracking is on, it logs a
 * start event for the linked gameboard and a screen view. When OnStoppedBoard is called, it logs a
 * finish or stop event, then timing and score events from whichever minigame components are
 * assigned. Awake looks up the GoogleAnalytics and GameboardStatusManager services from
 * Dependencies once, and both handlers reuse them. Every event uses screenName as its category.
 */
using UnityEngine;
using Utils;

public class AnalyticComponent : MonoBehaviour
{
    [SerializeField]
    private string screenName;
    [SerializeField]
    Gameboard gameBoard;
    [SerializeField]
    private PlayAnimationOnMultiConditionalSwipe giggleAnimationComponent;
    [SerializeField]
    private SimonSays.SSGameController simonSaysGame;
    [SerializeField]
    private SimonSays.SSFreestyle freestyleGame;

    GoogleAnalytics googleAnalytics;
    GameboardStatusManager gameboardStatus;

    bool finished;

    public string ScreenName
    {
        get { return screenName; }
    }

    /// <summary>
    /// Sets the component's enabled state from the tracking flag, then resolves both services. A
    /// missing service only produces a warning when debug output is on; it does not stop the
    /// component.
    /// </summary>
    protected void Awake()
    {
        if(DebugUtil.ShowDebugs)
            Debug.Log("Analytics tracking :" + GlobalAppInfoData.IsTracking);

        enabled = GlobalAppInfoData.IsTracking;
        googleAnalytics = Dependencies.Get<GoogleAnalytics>();
        gameboardStatus = Dependencies.Get<GameboardStatusManager>();

        if (googleAnalytics == null || gameboardStatus == null)
        {
            if (DebugUtil.ShowDebugs)
                Debug.LogWarning("[Analytic Component] GoogleAnalytics and/or GameboardStatusManager not found!");
        }
    }

    public void OnEnable()
    {
        if (GlobalAppInfoData.IsTracking)
        {
            if (gameBoard != null)
            {
                int id = gameBoard.ID;

                var eventParams = new EventHitBuilder();
                eventParams.SetEventCategory(screenName);
                // The action depends on whether the board was already completed before this visit.
                // For example, replaying a finished board logs "Start after finish", and a fresh
                // one logs "Start".
                eventParams.SetEventAction(gameboardStatus.IsCompleted(id) ? "Start after finish" : "Start");
                googleAnalytics.LogEvent(eventParams);
            }

            // The screen view is logged even when no gameboard is assigned, so screens without a
            // board are still tracked.
            var screenParams = new AppViewHitBuilder();
            screenParams.SetScreenName(screenName);
            googleAnalytics.LogScreen(screenParams);
        }
    }

    /// <summary>
    /// Nothing is sent when tracking is off or no gameboard is assigned. Otherwise each optional
    /// minigame reference that is set adds its own events after the finish or stop event.
    /// </summary>
    public void OnStoppedBoard()
    {
        if (GlobalAppInfoData.IsTracking)
        {
            if (gameBoard != null)
            {
                int id = gameBoard.ID;

                var eventParams = new EventHitBuilder();
                eventParams.SetEventCategory(screenName);
                // GameboardStatusManager is looked up again here in case Awake did not find it.
                if (gameboardStatus == null)
                    gameboardStatus = Dependencies.Get<GameboardStatusManager>();
                // Completion is read at stop time, so a board completed during this visit logs
                // "Finish" rather than "Stop".
                eventParams.SetEventAction(gameboardStatus.IsCompleted(id) ? "Finish" : "Stop");
                googleAnalytics.LogEvent(eventParams);

                if (giggleAnimationComponent != null)
                {
                    eventParams = new EventHitBuilder();
                    eventParams.SetEventCategory(screenName);
                    eventParams.SetEventAction("Giggle Time");
                    // The float value is cast to long, which drops the fraction; for example, 12.7
                    // is sent as 12.
                    eventParams.SetEventValue((long)giggleAnimationComponent.TimeSwiped);
                    googleAnalytics.LogEvent(eventParams);
                }

                if (simonSaysGame != null)
                {
                    eventParams = new EventHitBuilder();
                    eventParams.SetEventCategory(screenName);
                    eventParams.SetEventAction("SimonSays Play Time");
                    eventParams.SetEventValue((long)simonSaysGame.PlayTime);
                    googleAnalytics.LogEvent(eventParams);

                    eventParams = new EventHitBuilder();
                    eventParams.SetEventCategory(screenName);
                    eventParams.SetEventAction("Highest Rounds Won");
                    eventParams.SetEventValue((long)simonSaysGame.MaxRoundsWon);
                    googleAnalytics.LogEvent(eventParams);
                }

                if (freestyleGame != null)
                {
                    eventParams = new EventHitBuilder();
                    eventParams.SetEventCategory(screenName);
                    eventParams.SetEventAction("Freestyle Play Time");
                    eventParams.SetEventValue((long)freestyleGame.PlayTime);
                    googleAnalytics.LogEvent(eventParams);
                }
            }
        }
    }
} // End of class
