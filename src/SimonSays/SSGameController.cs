/*
 * Drives the Simon Says game as a chain of delayed steps. A new game raises StartGameEvent, each
 * round appends one random button index to the sequence, the sequence is shown button by button
 * through ShowButtonEvent, and then taps are checked against it. Most transitions set currentState
 * and call GoToNextState through Invoke, so each step runs a frame or an animation length later,
 * after the current event has finished. A correct full sequence completes the round or wins the
 * board, while a wrong button schedules a new game. Delayed calls are found by string name and
 * cancelled in OnDisable.
 */
using System.Collections.Generic;

using UnityEngine;

namespace SimonSays
{
    [RequireComponent(typeof(SSInfo))]
    [RequireComponent(typeof(SSFreestyle))]
    [RequireComponent(typeof(SSManager))]
    public class SSGameController : MonoBehaviour
    {
        #region SSGameController Variables
        [SerializeField]
        private SSInfo simonSaysInfo = null;

        private float playTime = 0f;
        private int maxRoundsWon = 0;
        private int currentRound = 0;
        /// <summary>
        /// Shared cursor into simonSays, used first while showing the sequence and then while
        /// checking taps; StartRound and RightButtonClicked reset it to 0.
        /// </summary>
        private int currentButtonID = 0;

        private SSButton[] buttons;
        private SSButton currentButton;
        /// <summary>
        /// Holds indexes into buttons in the order the player must repeat them; one entry is added
        /// per round.
        /// </summary>
        private List<int> simonSays;
        private bool roundStarted = false;
        private bool itemBeingShown = false;

        private State currentState = State.buttonShow;
        #endregion

        #region SSGameController Properties
        public float PlayTime
        {
            get
            {
                return playTime;
            }
        }

        public float MaxRoundsWon
        {
            get
            {
                return maxRoundsWon;
            }
        }

        public SSButton CurrentButton
        {
            get
            {
                return currentButton;
            }
        }

        public int Round
        {
            get
            {
                return currentRound;
            }
        }
        #endregion

        #region SSGameController Enums
        public enum State
        {
            buttonShow,
            newGame,
            nextRound,
            rightButtonClicked,
            ShowNextItem,
            StartGame
        }
        #endregion

        #region SSGameController Monobehaviour Callbacks
        private void Reset()
        {
            simonSaysInfo = GetComponent<SSInfo>();
        }

        private void OnEnable()
        {
            Utils.GlobalEvents.AddListener<Utils.TapEvent>(TapEventHandler);
            Utils.GlobalEvents.AddListener<RoundCompletedEvent>(OnRoundCompletedEvent);
            Utils.GlobalEvents.AddListener<OnItemShowedEvent>(OnItemShowedEventHandler);
            Utils.GlobalEvents.AddListener<ShowButtonEvent>(OnShowButtonEvent);
            Utils.GlobalEvents.AddListener<StartGameEvent>(OnStartGameEvent);
            Utils.GlobalEvents.AddListener<WrongButtonPressedEvent>(OnWrongButtonPressedEvent);
            Utils.GlobalEvents.AddListener<TapButtonEvent>(OnTapButtonPressedEvent);
            Utils.GlobalEvents.AddListener<OnHelpButtonPressed>(OnHelpButtonPressedEvent);
            // Cancelling first keeps repeated enables from stacking two StartNewGame calls;
            // SSFreestyle relies on this path to start a fresh game when it re-enables the
            // controller.
            CancelInvoke("StartNewGame");
            Invoke("StartNewGame", Time.maximumDeltaTime);
        }

        private void OnDisable()
        {
            Utils.GlobalEvents.RemoveListener<Utils.TapEvent>(TapEventHandler);
            Utils.GlobalEvents.RemoveListener<RoundCompletedEvent>(OnRoundCompletedEvent);
            Utils.GlobalEvents.RemoveListener<OnItemShowedEvent>(OnItemShowedEventHandler);
            Utils.GlobalEvents.RemoveListener<ShowButtonEvent>(OnShowButtonEvent);
            Utils.GlobalEvents.RemoveListener<StartGameEvent>(OnStartGameEvent);
            Utils.GlobalEvents.RemoveListener<WrongButtonPressedEvent>(OnWrongButtonPressedEvent);
            Utils.GlobalEvents.RemoveListener<TapButtonEvent>(OnTapButtonPressedEvent);
            Utils.GlobalEvents.RemoveListener<OnHelpButtonPressed>(OnHelpButtonPressedEvent);
            // Every pending delayed step is cancelled, except GoToNextState while the state is
            // rightButtonClicked, which is left pending.
            if (currentState != State.rightButtonClicked)
            {
                CancelInvoke("GoToNextState");
            }
            CancelInvoke("ShowButtonOrder");
            CancelInvoke("StartNewGame");
            CancelInvoke("NextRound");
            CancelInvoke("SendShowItemEvent");
            CancelInvoke("CheckItemBeingShown");
        }
        #endregion

        #region SSGameController Functions
        public void GoToNextState()
        {
            switch (currentState)
            {
            case State.buttonShow:
                CancelInvoke("ShowButtonOrder");
                // Show pacing: with AnimationLength 1 and ShowDelayDevider 2, the next button is
                // shown half a second later.
                Invoke("ShowButtonOrder", simonSaysInfo.AnimationLength / simonSaysInfo.ShowDelayDevider);
                break;
            case State.newGame:
                CancelInvoke("StartNewGame");
                // The restart waits for the animation but at most one second: AnimationLength 0.5
                // waits 0.5 s, and 3 waits 1 s.
                if (simonSaysInfo.AnimationLength < 2f)
                {
                    Invoke("StartNewGame", simonSaysInfo.AnimationLength);
                }
                else
                {
                    Invoke("StartNewGame", 1f);
                }
                break;
            case State.nextRound:
                CancelInvoke("NextRound");
                Invoke("NextRound", Time.deltaTime);
                break;
            case State.rightButtonClicked:
                RightButtonClicked();
                break;
            case State.ShowNextItem:
                CancelInvoke("SendShowItemEvent");
                // Waits for the last tap animation plus NextRoundDelay before raising
                // OnShowItemEvent.
                Invoke("SendShowItemEvent", simonSaysInfo.AnimationLength + simonSaysInfo.NextRoundDelay);
                break;
            case State.StartGame:
                CancelInvoke("NextRound");
                Invoke("NextRound", simonSaysInfo.AnimationLength);
                break;
            }
        }

        private void Update()
        {
            playTime += Time.deltaTime;
        }

        public void StartNewGame()
        {
            // Keeps the best round count before currentRound is cleared below.
            if (maxRoundsWon < currentRound)
            {
                maxRoundsWon = currentRound;
            }
            // The button list is fetched again for each game, and the sequence, cursor and round
            // are cleared before StartGameEvent starts the chain.
            buttons = simonSaysInfo.GetButtons();
            simonSays = new List<int>();
            currentButton = null;
            currentButtonID = 0;
            currentRound = 0;
            roundStarted = false;
            
            Utils.GlobalEvents.Invoke<StartGameEvent>(new StartGameEvent());
        }

        private void NextRound()
        {
            itemBeingShown = false;
            int buttonIndex = Random.Range(0, buttons.Length);
            // With OnlyDifferentButtons set, redraws until the index is new: with four buttons and
            // sequence [2, 0], only 1 or 3 is accepted. The first pick is free, and once the
            // sequence is as long as buttons, repeats are allowed again, so the loop cannot run
            // forever.
            while (simonSaysInfo.OnlyDifferentButtons && simonSays.Count > 0 && simonSays.Count < buttons.Length && simonSays.Contains(buttonIndex))
            {
                buttonIndex = Random.Range(0, buttons.Length);
            }
            simonSays.Add(buttonIndex);
            ShowButtonOrder();
        }

        private void StartRound()
        {
            currentButtonID = 0;
            currentButton = buttons[simonSays[currentButtonID]];
            if (Utils.DebugUtil.ShowDebugs)
            {
                Debug.Log("[SSGameController] Starting new round!");
            }
            roundStarted = true;
        }

        private void RightButtonClicked()
        {
            // Called after every correct tap, but acts only when the cursor has passed the last
            // entry, that is, when the whole sequence was repeated.
            if (currentButtonID >= simonSays.Count)
            {
                currentRound++;
                currentButtonID = 0;
                // Winning needs Winable; otherwise rounds continue without limit.
                if (simonSaysInfo.Winable && currentRound >= simonSaysInfo.Rounds)
                {
                    if (Utils.DebugUtil.ShowDebugs)
                    {
                        Debug.Log("[SSGameController] Game won!");
                    }
                    simonSaysInfo.Manager.CompletedGameboard();
                }
                else
                {
                    Utils.GlobalEvents.Invoke<RoundCompletedEvent>(new RoundCompletedEvent());
                }
            }
        }
        
        private void ShowButtonOrder()
        {
            SSButton button = buttons[simonSays[currentButtonID]];
            // SSButton registers its listeners in OnEnable, so an inactive button is activated
            // before the event is raised; otherwise it would not play its show animation.
            if (!button.gameObject.activeInHierarchy)
            {
                button.gameObject.SetActive(true);
            }
            Utils.GlobalEvents.Invoke<ShowButtonEvent>(new ShowButtonEvent(button));
        }

        private void SendShowItemEvent()
        {
            Utils.GlobalEvents.Invoke<OnShowItemEvent>(new OnShowItemEvent());
            // Gives listeners one frame-length to answer with OnItemShowedEvent before falling
            // back to the next round.
            Invoke("CheckItemBeingShown", Time.maximumDeltaTime);
        }

        private void CheckItemBeingShown()
        {
            // If an item was shown, OnItemShowedEventHandler has already scheduled the next round
            // with a longer wait, so nothing is done here.
            if (!itemBeingShown)
            {
                currentState = State.nextRound;
                GoToNextState();
            }
        }
        #endregion

        #region SSGameController EventHandlers
        private void TapEventHandler(Utils.TapEvent obj)
        {
            // Taps are ignored while the sequence is being shown or after a mistake, because
            // roundStarted is false then.
            if (roundStarted)
            {
                if (obj.Target == currentButton.gameObject)
                {
                    if (Utils.DebugUtil.ShowDebugs)
                    {
                        Debug.Log("[SSGameController] Right button tapped");
                    }
                    // TapButtonEvent is raised before the cursor moves, but its handler here only
                    // schedules GoToNextState, so RightButtonClicked later sees the advanced
                    // cursor: after the last of three taps it reads 3 and completes the round.
                    Utils.GlobalEvents.Invoke<TapButtonEvent>(new TapButtonEvent(currentButton));
                    currentButtonID++;
                    if (currentButtonID < simonSays.Count)
                    {

                        currentButton = buttons[simonSays[currentButtonID]];
                        if (Utils.DebugUtil.ShowDebugs)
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
                else
                {
                    // Only taps on one of the game's buttons count as wrong; taps elsewhere leave
                    // the round running.
                    foreach(SSButton button in buttons)
                    {
                        if (obj.Target == button.gameObject)
                        {
                            if (Utils.DebugUtil.ShowDebugs)
                            {
                                Debug.Log("[SSGameController] Wrong button tapped");
                            }
                            roundStarted = false;
                            Utils.GlobalEvents.Invoke<WrongButtonPressedEvent>(new WrongButtonPressedEvent());
                        }
                    }
                }
            }
        }

        private void OnShowButtonEvent(ShowButtonEvent evt)
        {
            if (Utils.DebugUtil.ShowDebugs)
            {
                Debug.Log("[SSGameController] Showing button: " + simonSays[currentButtonID]);
            }
            // Each shown button advances the cursor. After the last one, or if a round is already
            // running, StartRound resets it to 0 for the player's input.
            currentButtonID++;
            if (currentButtonID < simonSays.Count && !roundStarted)
            {
                currentState = State.buttonShow;
                Invoke("GoToNextState", Time.maximumDeltaTime);
            } 
            else
            {
                StartRound();
            }
        }

        private void OnWrongButtonPressedEvent(WrongButtonPressedEvent evt)
        {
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
            currentState = State.ShowNextItem;
            Invoke("GoToNextState", Time.maximumDeltaTime);
        }

        private void OnItemShowedEventHandler(OnItemShowedEvent evt)
        {
            // Only the first item event in a round schedules the next round; later ones in the
            // same round find the state already nextRound. With an item, the next round waits two
            // seconds longer than without one.
            if (currentState != State.nextRound)
            {
                itemBeingShown = true;
                
                currentState = State.nextRound;
                Invoke("GoToNextState", Time.maximumDeltaTime + 2f);
            }
        }

        private void OnStartGameEvent(StartGameEvent evt)
        {
            currentState = State.StartGame;
            Invoke("GoToNextState", Time.maximumDeltaTime);
        }

        private void OnHelpButtonPressedEvent(OnHelpButtonPressed evt)
        {
            if (simonSays == null || simonSays.Count == 0)
            {
                return;
            }
            // Replays the sequence from its first button. Taps stay ignored until the replay
            // reaches StartRound, and the player then starts input again from the first button.
            currentButtonID = 0;
            roundStarted = false;
            ShowButtonOrder();
        }
        #endregion
    }
}
