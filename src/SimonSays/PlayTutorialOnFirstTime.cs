/*
 * On Start, asks the registered event dispatcher to switch to the tutorial state, unless the
 * "TutorialPlayed" preference is set; in that case it deactivates its own GameObject instead. With
 * forcePlay ticked, the tutorial event is sent regardless of the preference.
 * RegisterEventDispatcher has to be called before Start, because Start uses the dispatcher
 * directly.
 */
using UnityEngine;
using Utils;

namespace SimonSays
{
    public class PlayTutorialOnFirstTime : MonoBehaviour, ICommunicant
    {
        #region Methods
        
        IEventDispatcher eventDispatcher;

        [SerializeField]
        private bool forcePlay;

        private void Start()
        {
            if (!forcePlay)
            {
                // GetInt returns 0 when the key is absent, so a first launch counts as not played.
                // SSManager writes 1 to this key when a tutorial board is completed.
                int playedTutorial = PlayerPrefs.GetInt("TutorialPlayed");
                if (playedTutorial == 0)
                {
                    eventDispatcher.Invoke(new StateEvents.GoToTutorialEvent());
                }
                else
                {
                    gameObject.SetActive(false);
                }
            }
            else
            {
                eventDispatcher.Invoke(new StateEvents.GoToTutorialEvent());
            }
        }

        public void RegisterEventDispatcher(IEventDispatcher eventDispatcher)
        {
            this.eventDispatcher = eventDispatcher;
        }

        #endregion
    }
}
