/*
 * Acts as the configuration source that the Simon Says game logic reads. It provides the board's
 * manager and buttons, the round limit and win rules, and the timing values used to schedule show
 * and tap animations. The reported animation length can switch between the main character and
 * whichever sub character last played a show or tap animation.
 */
using UnityEngine;
using Utils;

namespace SimonSays
{
    public class SSInfo : MonoBehaviour
    {
        #region Fields

        [SerializeField]
        private SSManager manager;
        [SerializeField]
        private SSButton[] buttons;
        [Tooltip("Animationcontroller used for animation length and timing")]
        [SerializeField]
        private AnimationController mainCharacter;
        [Tooltip("Use this when you have multiple animationcontrollers that SSInfo needs to listen to (used for animation length and timing)")]
        [SerializeField]
        private bool useSubCharacter;
        [SerializeField]
        private bool winable;
        [SerializeField]
        private bool onlyDifferentButtons;
        [SerializeField]
        private int rounds;
        [Tooltip("Devides the animationlength (use this to skip parts of the show/tap animation)")]
        [SerializeField]
        private float showDelayDevider;
        [SerializeField]
        private float nextRoundDelay;

        private AnimationController currentSubCharacterInUse;

        #endregion

        #region Properties

        public SSManager Manager
        {
            get
            {
                return manager;
            }
        }

        /// <summary>
        /// Logs an error for an empty array but still returns it, so callers receive zero buttons
        /// in that case.
        /// </summary>
        public SSButton[] GetButtons()
        {
            if (buttons.Length <= 0)
            {
                Debug.LogError("[SSInfo] No Buttons Were Filled In!");
            }
            return buttons;
        }

        /// <summary>
        /// A value of zero or less is reported as an error but still returned unchanged.
        /// </summary>
        public int Rounds
        {
            get
            {
                if (rounds <= 0)
                {
                    Debug.LogError("[SSInfo] Rounds Is 0 Please Fill In Correctly");
                }
                return rounds;
            }
        }

        /// <summary>
        /// SSTutorial divides the animation length by this value to get the delay before the next
        /// button is shown. For example, a 2s animation with a value of 4 gives 0.5s.
        /// </summary>
        public float ShowDelayDevider
        {
            get
            {
                return showDelayDevider;
            }
        }

        public bool OnlyDifferentButtons
        {
            get
            {
                return onlyDifferentButtons;
            }
        }

        public bool Winable
        {
            get
            {
                return winable;
            }
        }

        /// <summary>
        /// Falls back to the main character until a sub character has been recorded. After that,
        /// the most recently recorded sub character is used until another event replaces it.
        /// </summary>
        public float AnimationLength
        {
            get
            {
                if (currentSubCharacterInUse == null)
                {
                    return mainCharacter.AnimationLength;
                }
                else
                {
                    return currentSubCharacterInUse.AnimationLength;
                }
            }
        }

        public float NextRoundDelay
        {
            get
            {
                return nextRoundDelay;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The animation listeners are registered only when useSubCharacter is ticked. Without it,
        /// no sub character is ever recorded and the main character's length is always returned.
        /// </summary>
        private void OnEnable()
        {
            if(useSubCharacter)
            {
                GlobalEvents.AddListener<OnShowAnimationPlayed>(OnShowAnimationPlayedHandler);
                GlobalEvents.AddListener<OnTapAnimationPlayed>(OnTapAnimationPlayedHandler);
            }
        }

        private void OnDisable()
        {
            if (useSubCharacter)
            {
                GlobalEvents.RemoveListener<OnShowAnimationPlayed>(OnShowAnimationPlayedHandler);
                GlobalEvents.RemoveListener<OnTapAnimationPlayed>(OnTapAnimationPlayedHandler);
            }
        }

        /// <summary>
        /// Show and tap events both record the controller that played, so the next delay follows
        /// whichever character animated last.
        /// </summary>
        private void OnShowAnimationPlayedHandler(OnShowAnimationPlayed obj)
        {
            currentSubCharacterInUse = obj.AnimController;
        }

        private void OnTapAnimationPlayedHandler(OnTapAnimationPlayed obj)
        {
            currentSubCharacterInUse = obj.AnimController;
        }
        
        #endregion
    }
}
