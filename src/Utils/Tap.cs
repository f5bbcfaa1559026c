/*
 * Detects a press inside a 2D collider's bounds and its release, plays optional sounds and
 * animations, and broadcasts TapEvent and TapReleasedEvent with the tapped object through
 * GlobalEvents. Update reads the tap point each frame in world or UI space. It starts a tap when
 * TapUtils reports a press inside the bounds and ends it once no touches remain. Subclasses can
 * override OnTap and OnTapReleased, and InvokeTap simulates a whole tap from code.
 */
using UnityEngine;

namespace Utils {
    public class TapEvent : IEvent
    {
        public TapEvent(GameObject target)
        {
            this.Target = target;
        }

        public GameObject Target { get; private set; }
    }

    public class TapReleasedEvent : IEvent
    {
        public TapReleasedEvent(GameObject target)
        {
            this.Target = target;
        }

        public GameObject Target { get; private set; }
    }

    public class Tap : MonoBehaviour  {

        [SerializeField]
        protected Collider2D tapArea;

        [SerializeField]
        protected AnimationController animationController;

        protected AudioManager audioManager;

        [SerializeField]
        protected AudioAsset tapSound;

        [SerializeField]
        protected AudioAsset tapReleaseSound;

        [SerializeField]
        protected string animationToPlay;

        [SerializeField]
        protected string playOnFail;

        [SerializeField]
        protected bool convertToWorldPoint = true;

        /// <summary>
        /// True between a press and its release; while it is true, new presses are not checked.
        /// </summary>
        private bool tapping = false;

        public string AnimationToPlay
        {
            get
            {
                return animationToPlay;
            }
        }

        void Start() {
            audioManager = Dependencies.Get<AudioManager>();
        }

        protected void PlaySound ()
        {
            if (this.tapSound != null) {
                audioManager.Play (tapSound);
            }
        }

        protected virtual void Update() {

            Vector2 tapPoint;

            if (convertToWorldPoint)
            {
                tapPoint = TapUtils.GetWorldTapPosition();
            }
            else
            {
                tapPoint = TapUtils.GetUITapPosition();
            }

            if (tapping)
            {
                // Release is read only from Input.touches, so it happens when every finger is
                // lifted, not just the one that started the tap.
                if (Input.touches.Length == 0)
                {
                    tapping = false;
                    OnTapReleased();

                    if (tapReleaseSound != null) {
                        audioManager.Play (tapReleaseSound);
                    }

                    // The playOnFail animation runs on every release when a name is set.
                    if (playOnFail != string.Empty)
                    {
                        animationController.Play(playOnFail);
                    }
                }
            }
            else
            {
                // Bounds is the collider's axis-aligned box, so a press in a corner outside a
                // round or rotated shape can still count.
                if (TapUtils.OnTapPressed(tapArea.bounds, tapPoint))
                {
                    tapping = true;
                    OnTap();

                    PlaySound ();

                    if (animationToPlay != string.Empty)
                    {
                        animationController.Play(AnimationToPlay);
                    }
                }
            }

            // Disabling the tap area clears the flag without raising a release event, so no
            // TapReleasedEvent is sent in that case.
            if(!tapArea.isActiveAndEnabled)
            {
                tapping = false;
            }
        }

        /// <summary>
        /// Unity calls Reset in the editor when the component is added or reset, filling tapArea
        /// from a Collider2D on the same object.
        /// </summary>
        protected virtual void Reset() {
            tapArea = GetComponent<Collider2D>();
        }

        /// <summary>
        /// Sends the press and release events back to back with no sound or animation, unlike a
        /// real tap.
        /// </summary>
        public void InvokeTap()
        {
            OnTap();
            OnTapReleased();
        }

        protected virtual void OnTap()
        {
            this.tapping = true;
            GlobalEvents.Invoke(new TapEvent(gameObject));
        }

        protected virtual void OnTapReleased()
        {
            this.tapping = false;
            GlobalEvents.Invoke(new TapReleasedEvent(gameObject));
        }
    }
}
