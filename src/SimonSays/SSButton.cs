/*
 * A game button that plays a randomly chosen show or tap animation through its AnimationController
 * when a global event names it, and raises ButtonShowedEvent when an animation ends. Each time the
 * component is enabled, the inspector's animations array is split into lists of show names and tap
 * names. A player tap on another SSButton with the same ButtonPosition also plays this button's
 * show animation.
 */
using Utils;
using System.Collections.Generic;

using UnityEngine;

namespace SimonSays
{
    [RequireComponent(typeof(Tap))]
    public class SSButton : MonoBehaviour
    {
        [SerializeField]
        private AnimationController animController = null;
        [SerializeField]
        private ButtonPlace buttonPosition = ButtonPlace.TopRight;
        [SerializeField]
        private Animation[] animations = null;

        /// <summary>
        /// Filled by AssignAnimations from OnEnable; each list must hold at least one name before
        /// its kind of animation is played, because indexing an empty list throws.
        /// </summary>
        private List<string> tapAnimations = new List<string>();
        private List<string> showAnimations = new List<string>();

        #region SSButton Properties
        public float AnimationLength
        {
            get
            {
                return animController.AnimationLength;
            }
        }

        public ButtonPlace ButtonPosition
        {
            get
            {
                return buttonPosition;
            }
        }
        #endregion

        #region SSButton Structs
        [System.Serializable]
        private struct Animation
        {
            public string Name;
            public Listener ListenTo;
        }
        #endregion

        #region SSButton Enums
        private enum Listener
        {
            tap,
            show
        }

        public enum ButtonPlace
        {
            TopRight,
            TopLeft,
            BottomRight,
            BottomLeft,
            Left,
            Right,
            Bottom,
            Top,
            MiddleLeft,
            MiddleRight,
            MiddleTop,
            MiddleBottom,
        }
        #endregion


        #region SSButton Event Functions
        /// <summary>
        /// Unity calls Reset when the component is added or reset in the editor, so the controller
        /// is taken from the same GameObject.
        /// </summary>
        private void Reset()
        {
            animController = GetComponent<AnimationController>();
        }
        #endregion

        #region SSButton Functions
        private void AssignAnimations()
        {
            foreach (Animation animation in animations)
            {
                switch (animation.ListenTo)
                {
                case Listener.show:
                    showAnimations.Add(animation.Name);
                    break;
                case Listener.tap:
                    tapAnimations.Add(animation.Name);
                    break;
                }
            }
        }
        #endregion

        #region SSButton EventHandlers
        private void OnEnable()
        {
            if (DebugUtil.ShowDebugs)
            {
                Debug.Log("[SSButton] Adding Eventlisteners");
            }
            GlobalEvents.AddListener<ShowButtonEvent>(ShowButtonEventHandler);
            GlobalEvents.AddListener<TapButtonEvent>(TapButtonEventHandler);
            GlobalEvents.AddListener<OnPlayerTappedButton>(OnPlayerTappedButtonHandler);
            // Subscribing here and unsubscribing in OnDisable keeps the controller from calling
            // back into a disabled button.
            animController.OnAnimationEnd += OnAnimationEnd;
            AssignAnimations();
        }

        private void OnDisable()
        {
		    if(DebugUtil.ShowDebugs)
            {
                Debug.Log("[SSButton] Removing Eventlisteners");
            }
            GlobalEvents.RemoveListener<ShowButtonEvent>(ShowButtonEventHandler);
            GlobalEvents.RemoveListener<TapButtonEvent>(TapButtonEventHandler);
            GlobalEvents.RemoveListener<OnPlayerTappedButton>(OnPlayerTappedButtonHandler);
            animController.OnAnimationEnd -= OnAnimationEnd;
        }

        private void OnPlayerTappedButtonHandler(OnPlayerTappedButton evt)
        {
            // The reference check excludes the tapped button itself, so only other buttons at the
            // same place respond.
            if (evt.Button.ButtonPosition == buttonPosition && evt.Button != this)
            {
                PlayShowAnimation();
            }
        }

        private void ShowButtonEventHandler(ShowButtonEvent obj)
        {
            if (obj.Button == this)
            {
                PlayShowAnimation();
            }
        }

        private void TapButtonEventHandler(TapButtonEvent obj)
        {
            if (obj.Button == this)
            {
                PlayTapAnimation();
            }
        }

        private void OnAnimationEnd()
        {
            if (DebugUtil.ShowDebugs)
            {
                Debug.Log("[SSButton] Animation Completed");
            }
            // Raised after any animation ends; nothing here tells tap and show apart.
            GlobalEvents.Invoke<ButtonShowedEvent>(new ButtonShowedEvent());
        }
        #endregion

        #region PlayAnimation
        private void PlayTapAnimation()
        {
            if(DebugUtil.ShowDebugs)
            {
                Debug.Log("[SSButton] Playing New Tap Animation");
            }
            // The event goes out before Play is called, so listeners get the controller before the
            // new clip starts. Random.Range with integers excludes the upper bound, so three names
            // give index 0, 1 or 2.
            GlobalEvents.Invoke<OnTapAnimationPlayed>(new OnTapAnimationPlayed(animController));
            animController.Play(tapAnimations[Random.Range(0, tapAnimations.Count)]);
        }

        private void PlayShowAnimation()
        {
            if(DebugUtil.ShowDebugs)
            {
                Debug.Log("[SSButton] Playing New Show Animation");
            }
            // Same order as the tap path: announce first, then play a random name from the show
            // list.
            GlobalEvents.Invoke<OnShowAnimationPlayed>(new OnShowAnimationPlayed(animController));
            animController.Play(showAnimations[Random.Range(0, showAnimations.Count)]);
        }
        #endregion
    }
}
