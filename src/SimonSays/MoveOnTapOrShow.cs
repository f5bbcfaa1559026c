/*
 * Moves this object, and switches on its light, to whichever listed SSButton is shown or tapped
 * over the global event bus. Only the axes chosen in the inspector are copied. Each move restarts
 * a timer that switches the light off after the delay. Handlers are registered in OnEnable and
 * removed in OnDisable, so a disabled object neither moves nor reacts.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

namespace SimonSays
{
    public class MoveOnTapOrShow : MonoBehaviour
    {
        #region MoveOnTapOrShow Variables
        [SerializeField]
        private List<SSButton> buttonsToListenTo = null;
        [SerializeField]
        private Light myLight = null;
        [SerializeField]
        private float delay = 0f;
        [SerializeField]
        private bool moveX = false;
        [SerializeField]
        private bool moveY = false;
        [SerializeField]
        private bool moveZ = false;
        [SerializeField]
        private bool disableAfterDelay = true;
        #endregion

        #region MoveOnTapOrShow Monobehaviour Callbacks
        private void OnEnable()
        {
            Utils.GlobalEvents.AddListener<ShowButtonEvent>(OnShowButtonEvent);
            Utils.GlobalEvents.AddListener<TapButtonEvent>(OnTapButtonEvent);
            Utils.GlobalEvents.AddListener<OnPlayerTappedButton>(OnPlayerTappedButtonEvent);
        }

        private void OnDisable()
        {
            Utils.GlobalEvents.RemoveListener<ShowButtonEvent>(OnShowButtonEvent);
            Utils.GlobalEvents.RemoveListener<TapButtonEvent>(OnTapButtonEvent);
            Utils.GlobalEvents.RemoveListener<OnPlayerTappedButton>(OnPlayerTappedButtonEvent);
        }
        #endregion

        #region MoveOnTapOrShow functions
        /// <summary>
        /// Axes left unticked keep this object's own coordinate: from (0, 5, 0) with only moveX
        /// set, a button at (2, 1, 3) gives (2, 5, 0). The light is switched on and off only when
        /// disableAfterDelay is set, so with it cleared the light is never touched here.
        /// </summary>
        private void GoToButton(SSButton button)
        {
            if (disableAfterDelay)
            {
                myLight.enabled = true;
            }
            Vector3 tempPos = button.transform.position;
            if (moveY == false)
            {
                tempPos.y = transform.position.y;
            }
            if (moveZ == false)
            {
                tempPos.z = transform.position.z;
            }
            if (moveX == false)
            {
                tempPos.x = transform.position.x;
            }
            transform.position = tempPos;

            if (disableAfterDelay)
            {
                // Clearing the pending call first restarts the timer: with delay 1, a second move
                // 0.6 seconds later turns the light off at 1.6 seconds, not 1.0. Invoke finds the
                // method by its string name, so renaming DisableThis breaks this silently.
                CancelInvoke("DisableThis");
                Invoke("DisableThis", delay);
            }
        }
        #endregion

        #region MoveOnTapOrShow Event Handlers
        private void OnPlayerTappedButtonEvent(OnPlayerTappedButton evt)
        {
            // Reacts only to a tapped button that is not in the list but shares its ButtonPosition
            // with one that is, and then moves to the tapped button itself.
            if (!buttonsToListenTo.Contains(evt.Button))
            {
                foreach (SSButton singleButton in buttonsToListenTo)
                {
                    if (singleButton.ButtonPosition == evt.Button.ButtonPosition)
                    {
                        GoToButton(evt.Button);
                        break;
                    }
                }
            }
        }

        private void OnShowButtonEvent(ShowButtonEvent evt)
        {
            foreach (SSButton singleButton in buttonsToListenTo)
            {
                if (singleButton == evt.Button)
                {
                    GoToButton(evt.Button);
                    break;
                }
            }
        }

        private void OnTapButtonEvent(TapButtonEvent evt)
        {
            foreach (SSButton singleButton in buttonsToListenTo)
            {
                if (singleButton == evt.Button)
                {
                    GoToButton(evt.Button);
                    break;
                }
            }
        }

        private void DisableThis()
        {
            myLight.enabled = false;
        }
        #endregion
    }
}
