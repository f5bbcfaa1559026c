/*
 * Runs a free-play mode. While it is active, the SSGameController is disabled, time is counted,
 * and every tap on an SSButton is turned into a TapButtonEvent, so the button plays its tap
 * animation without game rules. StartFreestyleEvent and StopFreestyleEvent switch the mode on and
 * off.
 */
using UnityEngine;

namespace SimonSays
{
    [RequireComponent(typeof(SSGameController))]
    [RequireComponent(typeof(SSInfo))]
    [RequireComponent(typeof(SSManager))]
    public class SSFreestyle : MonoBehaviour
    {
        #region SSFreestyle Variables
        [SerializeField]
        private SSGameController gameController = null;
        [SerializeField]
        private SSInfo simonSaysInfo = null;

        private float playTime = 0f;
        private bool freestyleStarted = false;
        #endregion

        #region SSFreestyle Properties
        public float PlayTime
        {
            get
            {
                return playTime;
            }
        }
        #endregion

        #region SSFreestyle Monobehaviour Callbacks
        private void Reset()
        {
            gameController = GetComponent<SSGameController>();
            simonSaysInfo = GetComponent<SSInfo>();
        }

        private void OnEnable()
        {
            Utils.GlobalEvents.AddListener<Utils.TapEvent>(TapEventHandler);
            Utils.GlobalEvents.AddListener<StartFreestyleEvent>(StartFreestyleEventHandler);
            Utils.GlobalEvents.AddListener<StopFreestyleEvent>(StopFreestyleEventHandler);
        }

        private void OnDisable()
        {
            Utils.GlobalEvents.RemoveListener<Utils.TapEvent>(TapEventHandler);
            Utils.GlobalEvents.RemoveListener<StartFreestyleEvent>(StartFreestyleEventHandler);
            Utils.GlobalEvents.RemoveListener<StopFreestyleEvent>(StopFreestyleEventHandler);
        }
        #endregion

        #region SSFreestyle EventHandlers
        private void StartFreestyleEventHandler(StartFreestyleEvent obj)
        {
            // Disabling the controller makes it unregister its listeners and cancel its pending
            // calls in OnDisable, so the TapButtonEvents raised here do not advance a game.
            gameController.enabled = false;
            freestyleStarted = true;
        }

        private void StopFreestyleEventHandler(StopFreestyleEvent obj)
        {
            // Re-enabling runs the controller's OnEnable, which schedules a fresh StartNewGame.
            gameController.enabled = true;
            freestyleStarted = false;
        }

        private void Update()
        {
            if (freestyleStarted)
            {
                // Accumulates over every freestyle session; nothing here resets it.
                playTime += Time.deltaTime;
            }
        }

        private void TapEventHandler(Utils.TapEvent obj)
        {
            if (freestyleStarted)
            {
                // There is no break, so every SSButton on the tapped object gets its own event.
                foreach (SSButton button in simonSaysInfo.GetButtons())
                {
                    if (button.gameObject == obj.Target)
                    {
                        Utils.GlobalEvents.Invoke<TapButtonEvent>(new TapButtonEvent(button));
                    }
                }
            }
        }
        #endregion
    }
}
