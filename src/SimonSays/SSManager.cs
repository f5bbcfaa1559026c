/*
 * Coordinates the end of a Simon Says board. It listens on its LocalEvents for animation start and
 * stop events keyed "CompletedGameboard". CompletedGameboard, which can also be called directly,
 * broadcasts the back-button and music events, plays the optional completion sound and marks the
 * tutorial as played when flagged. After completionDelay it fades out; when that fade finishes it
 * fades back in and tells the registered dispatcher to go to the main menu, then disposes the fade
 * once the second fade completes.
 */
using UnityEngine;
using Utils;

namespace SimonSays
{
    [RequireComponent(typeof(SSFreestyle))]
    [RequireComponent(typeof(SSGameController))]
    [RequireComponent(typeof(SSInfo))]
    public class SSManager : MonoBehaviour, ICommunicant
    {
        #region Fields

        [SerializeField]
        private LocalEvents[] localEvents;

        [SerializeField]
        private bool logStopEvents;
        [SerializeField]
        private bool logStartEvents;

        /// <summary>
        /// Key strings carried by the completion events sent to the back button and the background
        /// music.
        /// </summary>
        private string disableBackButtonEvent = "Disable";
        private string musicMuzzleEvent = "Muzzle";

        [SerializeField]
        private AudioAsset completionAudioAsset;
        [SerializeField]
        private float completionDelay;
        private AudioManager manager;

        private Fade fade;

        IEventDispatcher eventDispatcher;
        #endregion

        #region Methods

        private void Start()
        {
            // The audio manager is resolved only here, so a completion sound can be played only
            // after Start has run.
            manager = Dependencies.Get<AudioManager>();
        }

        protected void OnEnable()
        {
            for (int i = 0; i < localEvents.Length; i++)
            {
                localEvents[i].AddListener<AnimationStartEvent>(AnimationStartEvents);
                localEvents[i].AddListener<AnimationStopEvent>(AnimationStopEvents);
            }
        }

        protected void OnDisable()
        {
            for (int i = 0; i < localEvents.Length; i++)
            {
                localEvents[i].RemoveListener<AnimationStartEvent>(AnimationStartEvents);
                localEvents[i].RemoveListener<AnimationStopEvent>(AnimationStopEvents);
            }
        }

        [SerializeField]
        private bool tutorial;
        /// <summary>
        /// Completion can come from either the start or the stop event, depending on where the key
        /// is placed in the animation, as the case comments describe.
        /// </summary>
        private void AnimationStopEvents(AnimationStopEvent evt)
        {
            if (logStopEvents)
                Debug.Log("[Animation Stop Event] " + evt.Key);

            switch (evt.Key)
            {
                // Put the completed gameboard animation at the end of the animation so it will trigger here
                case "CompletedGameboard":
                    CompletedGameboard();
                    break;
            }
        }

        private void AnimationStartEvents(AnimationStartEvent evt)
        {
            if (logStartEvents)
                Debug.Log("[Animation Start Event] " + evt.Key);

            switch (evt.Key)
            {
                // Put the completed gameboard animation at the start so it will trigger here
                case "CompletedGameboard":
                    CompletedGameboard();
                    break;
            }
        }

        public void CompletedGameboard()
        {
            // Tell event "Disable" to the back button object
            GlobalEvents.Invoke(new BackButtonCompletionEvent(disableBackButtonEvent));
            GlobalEvents.Invoke(new MuzzleBackgroundMusicEvent(musicMuzzleEvent));

            if (completionAudioAsset != null)
            {
                manager.Play(completionAudioAsset, false);
            }

            if(tutorial)
            {
                // Writes the same key PlayTutorialOnFirstTime reads, so later launches skip the
                // tutorial.
                PlayerPrefs.SetInt("TutorialPlayed", 1);
            }

            // Invoke looks the method up by name, so renaming FadeOut breaks this delayed call
            // without a compile error.
            Invoke("FadeOut", completionDelay);
        }

        /// <summary>
        /// Each completion creates a fresh Fade, and its completion handler chains the next step.
        /// </summary>
        private void FadeOut()
        {
            fade = new Fade();
            fade.Start(1, 0.5f, true);
            fade.onFadeCompleteEvent += SendCompleteEvent;
        }

        /// <summary>
        /// Unsubscribes itself before restarting the same Fade with 0, so it runs only once. It
        /// then requests the main menu while the second fade runs.
        /// </summary>
        private void SendCompleteEvent()
        {
            fade.onFadeCompleteEvent -= SendCompleteEvent;
            fade.Start(0, 0.5f, true);
            fade.onFadeCompleteEvent += DisposeFadeEvent;
            eventDispatcher.Invoke(new StateEvents.GoToMainMenuEvent());
        }

        private void DisposeFadeEvent()
        {
            fade.Dispose();
        }

        public void RegisterEventDispatcher(IEventDispatcher eventDispatcher)
        {
            this.eventDispatcher = eventDispatcher;
        }
    }

    #endregion
}
