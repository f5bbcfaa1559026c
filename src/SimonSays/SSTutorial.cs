/*
 * Runs a scripted Simon Says tutorial with a fixed four-button order into SSInfo's buttons. Round
 * n shows the first n+1 buttons in that order, then waits for the player to tap them in the same
 * order. Buttons start hidden, and each appears with a particle effect the first time it is shown.
 * Each global-event handler stores a State and schedules GoToNextState one maximumDeltaTime later;
 * GoToNextState then schedules the matching step, using SSInfo's animation length. A wrong button
 * restarts the tutorial, and reaching SSInfo.Rounds on a winable board hands off to the manager's
 * CompletedGameboard.
 */
using UnityEngine;
using Utils;

namespace SimonSays
{ 
    public class SSTutorial : MonoBehaviour
    {
        #region SubClass

        public enum State
        {
            buttonShow,
            newGame,
            nextRound,
            rightButtonClicked,
            ShowNextItem,
            StartGame,
        }
       
        #endregion

        #region Fields

        /// <summary>
        /// Resources path of the particle prefab spawned when a hidden button appears for the first
        /// time.
        /// </summary>
        private const string PARTICLEPATH = "MagicalParticlesSmall";

        [SerializeField]
        private SSInfo simonSaysInfo;

        /// <summary>
        /// Zero-based round index; round r expects r+1 taps.
        /// </summary>
        private int currentRound;

        /// <summary>
        /// Entries are indices into the buttons array, so SSInfo must provide at least four
        /// buttons.
        /// </summary>
        private int[] buttonOrder = new int[4];
        /// <summary>
        /// Shared by both phases. During the show it points at the next button to display, and
        /// during input at the next expected tap; each phase starts it from 0.
        /// </summary>
        private int currentButtonID;

        private SSButton[] buttons;
        private SSButton currentButton;
        private SSButton currentShowButton;

        /// <summary>
        /// True only while taps are accepted, from StartRound until the last expected tap of the
        /// round.
        /// </summary>
        private bool roundStarted;

        /// <summary>
        /// Written by an event handler just before it schedules GoToNextState, which reads it one
        /// maximumDeltaTime later. A second handler firing in between overwrites it.
        /// </summary>
        State currentState;

        GameObject showParticles;

        #endregion

        #region Properties

        public SSButton CurrentButton
        {
            get
            {
                return currentButton;
            }
        }

        public SSButton CurrentShowButton
        {
            get
            {
                return currentShowButton;
            }
        }

        #endregion

        #region Methods

        private void OnEnable()
        {
            GlobalEvents.AddListener<TapEvent>(TapEventHandler);
            GlobalEvents.AddListener<RoundCompletedEvent>(OnRoundCompletedEvent);
            GlobalEvents.AddListener<ShowButtonEvent>(OnShowButtonEvent);
            GlobalEvents.AddListener<StartGameEvent>(OnStartGameEvent);
            GlobalEvents.AddListener<WrongButtonPressedEvent>(OnWrongButtonPressedEvent);
            GlobalEvents.AddListener<TapButtonEvent>(OnTapButtonPressedEvent);
            showParticles = (GameObject)Resources.Load(PARTICLEPATH, typeof(GameObject));
            CancelInvoke("StartTutorial");
            // CancelInvoke first drops any pending start, so re-enabling does not queue two
            // tutorial starts.
            Invoke("StartTutorial", Time.maximumDeltaTime);
        }

        private void OnDisable()
        {
           GlobalEvents.RemoveListener<TapEvent>(TapEventHandler);
           GlobalEvents.RemoveListener<RoundCompletedEvent>(OnRoundCompletedEvent);
           GlobalEvents.RemoveListener<ShowButtonEvent>(OnShowButtonEvent);
           GlobalEvents.RemoveListener<StartGameEvent>(OnStartGameEvent);
           GlobalEvents.RemoveListener<WrongButtonPressedEvent>(OnWrongButtonPressedEvent);
           GlobalEvents.RemoveListener<TapButtonEvent>(OnTapButtonPressedEvent);
        }

        /// <summary>
        /// Each delayed branch cancels a pending call of the same method before scheduling it, so
        /// repeated events start that step only once. buttonShow waits the animation length divided
        /// by ShowDelayDevider; for example, 1.2s divided by 2 gives 0.6s. newGame, nextRound and
        /// StartGame wait the full length.
        /// </summary>
        public void GoToNextState()
        {
            switch (currentState)
            {
                case State.buttonShow:
                    CancelInvoke("ShowButtonOrder");
                    Invoke("ShowButtonOrder", simonSaysInfo.AnimationLength / simonSaysInfo.ShowDelayDevider);
                    break;

                case State.newGame:
                    CancelInvoke("StartTutorial");
                    Invoke("StartTutorial", simonSaysInfo.AnimationLength);
                    break;

                case State.nextRound:
                    CancelInvoke("NextRound");
                    Invoke("NextRound", simonSaysInfo.AnimationLength);
                    break;

                case State.rightButtonClicked:
                    // The tap check runs immediately, without an animation delay.
                    RightButtonClicked();
                    break;

                case State.StartGame:
                    CancelInvoke("NextRound");
                    Invoke("NextRound", simonSaysInfo.AnimationLength);
                    break;
 
            }
        }

        // Use this for initialization
        void StartTutorial()
        {
            buttonOrder[0] = 1;
            buttonOrder[1] = 2;
            buttonOrder[2] = 3;
            buttonOrder[3] = 0;
            buttons = simonSaysInfo.GetButtons();
            currentButton = null;
            currentButtonID = 0;
            currentRound = 0;
            roundStarted = false;

            // Hides every button so each one appears only when it is first shown.
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].gameObject.SetActive(false);
            }

            // This component's own OnStartGameEvent also receives the event, which schedules the
            // first show.
            GlobalEvents.Invoke(new StartGameEvent());
        }

        // Starting a new round
        private void StartRound()
        {
            currentButtonID = 0;
            // Input always restarts from the first button in the order.
            currentButton = buttons[buttonOrder[currentButtonID]];
            if (DebugUtil.ShowDebugs)
                Debug.Log("[SSGameController] Starting new round!");
            roundStarted = true;
        }

        // When a button is clicked that was in the show
        private void RightButtonClicked()
        {
            // Acts only once all currentRound+1 taps are done. For example, in round 1 two correct
            // taps leave currentButtonID at 2, which is greater than 1, so the round advances;
            // earlier taps fall through.
            if (currentButtonID > currentRound)
            {
                currentRound++;
                // For example, with Rounds set to 4 the game is won when currentRound reaches 4,
                // after the fourth round is tapped correctly.
                if (simonSaysInfo.Winable && currentRound >= simonSaysInfo.Rounds)
                {
                    if (DebugUtil.ShowDebugs)
                        Debug.Log("[SSGameController] Game won!");
                    Invoke("CompleteGameboard", .5f);
                }
                else
                {
                    // The next show restarts at the first button; RoundCompletedEvent reaches
                    // OnRoundCompletedEvent, which schedules NextRound.
                    currentButtonID = 0;
                    GlobalEvents.Invoke(new RoundCompletedEvent());
                }
            }
        }

        private void CompleteGameboard()
        {
            simonSaysInfo.Manager.CompletedGameboard();
        }

        // Showing the order of the current round that was saved
        private void NextRound()
        {
            ShowButtonOrder();
        }

        // Sending the event for the tap animation
        private void ShowButtonOrder()
        {
            float delay = 0;
            // A button not yet active in the hierarchy gets the particle effect at an offset of
            // (4, 2, 0), and its reveal waits 0.5s. A button that is already visible is shown at
            // once.
            SSButton button = buttons[buttonOrder[currentButtonID]];
            if(!button.gameObject.activeInHierarchy)
            {
                GameObject.Instantiate(showParticles, button.transform.position + new Vector3(4, 2, 0), showParticles.transform.rotation);
                delay = .5f;
            }

            currentShowButton = button;
            Invoke("SendShowButtonEvent", delay);
        }

        private void SendShowButtonEvent()
        {
            if (!currentShowButton.gameObject.activeInHierarchy)
            {
                // The button is activated before ShowButtonEvent is raised, so listeners find it
                // active.
                currentShowButton.gameObject.SetActive(true);
            }
            // OnShowButtonEvent here also receives this event and decides whether another button
            // follows.
            GlobalEvents.Invoke(new ShowButtonEvent(currentShowButton));
        }

        // When a stone is clicked by the user it starts an event to be triggered here and will activate the check
        // It then checks if the clicked button is the correct button in the round and round state
        private void TapEventHandler(TapEvent obj)
        {
            // Taps on any other object, and any tap outside an open round, are ignored here.
            if (roundStarted && obj.Target == currentButton.gameObject)
            {
                if (DebugUtil.ShowDebugs)
                    Debug.Log("[SSGameController] Right button tapped");

                currentButtonID++;
                // OnTapButtonPressedEvent receives this event and schedules RightButtonClicked to
                // check whether the round is finished.
                GlobalEvents.Invoke(new TapButtonEvent(currentButton));
                // For example, in round 2 the first two taps move currentButtonID to 1 and then 2,
                // both within the round, so the next expected button is set. The third tap makes
                // it 3 and closes input.
                if (currentButtonID <= currentRound)
                {
                    currentButton = buttons[buttonOrder[currentButtonID]];
                    if (DebugUtil.ShowDebugs)
                    {
                        Debug.Log("[SSGameController] Going to the next button!");
                    }
                }
                else
                {
                    currentButton = null;
                    roundStarted = false;
                }
            }
        }

        // When the button is shown it checks if the next stone needs to be shown and schedules this
        // otherwise it waits a second to give the user the chance to tap before starting the next round
        private void OnShowButtonEvent(ShowButtonEvent evt)
        {
            if (DebugUtil.ShowDebugs)
                Debug.Log("[SSGameController] Showing button: " + buttonOrder[currentButtonID]);

            // Moves past the button just shown. If more buttons remain in this round and input is
            // not open, the next show is scheduled through the buttonShow state.
            currentButtonID++;
            if (currentButtonID <= currentRound && !roundStarted)
            {
                currentState = State.buttonShow;
                Invoke("GoToNextState", Time.maximumDeltaTime);
            }
            else
            {
                // When the show is over, the marker is cleared and input opens one second later.
                currentShowButton = null;
                Invoke("StartRound", 1);
            }

        }

        private void OnWrongButtonPressedEvent(WrongButtonPressedEvent evt)
        {
            // A wrong press schedules a full restart: after the animation length, newGame calls
            // StartTutorial.
            currentState = State.newGame;
            Invoke("GoToNextState", Time.maximumDeltaTime);
        }

        private void OnTapButtonPressedEvent(TapButtonEvent evt)
        {
            currentState = State.rightButtonClicked;
            Invoke("GoToNextState", Time.maximumDeltaTime);
        }

        private void OnRoundCompletedEvent(RoundCompletedEvent evt)
        {
            currentState = State.nextRound;
            Invoke("GoToNextState", Time.maximumDeltaTime);
        }

        private void OnStartGameEvent(StartGameEvent evt)
        {
            currentState = State.StartGame;
            Invoke("GoToNextState", Time.maximumDeltaTime);
        }

        #endregion
    }
}
