/*
 * Base of the game's buttons. A press that begins on the button's Collider2D (through TapUtils, so
 * not while taps are disabled) and is released within wiggleRoom screen pixels of where it began
 * is a click, and calls OnClick. The check runs in Update, so subclasses must not declare their
 * own Update, or Unity calls theirs instead; they override Awake and OnClick.
 */
using UnityEngine;

namespace Utils
{
    public class Button : MonoBehaviour
    {
        /// <summary>
        /// How far, in screen pixels, the release may be from the press and still count as a click.
        /// </summary>
        [SerializeField]
        protected float wiggleRoom = 20f;

        private Collider2D buttonCollider;

        private bool pressed;

        private Vector2 pressPosition;

        protected virtual void Awake()
        {
            buttonCollider = GetComponent<Collider2D>();
        }

        private void Update()
        {
            if (!pressed)
            {
                if (TapUtils.OnTapPressed(buttonCollider.bounds, TapUtils.GetWorldTapPosition()))
                {
                    pressed = true;
                    pressPosition = TapUtils.GetUITapPosition();
                }
            }
            else if (Input.touches.Length == 0)
            {
                pressed = false;
            }
            else
            {
                TouchPhase phase = Input.GetTouch(0).phase;

                if (phase == TouchPhase.Ended || phase == TouchPhase.Canceled)
                {
                    pressed = false;

                    if (phase == TouchPhase.Ended &&
                        Vector2.Distance(pressPosition, TapUtils.GetUITapPosition()) <= wiggleRoom)
                    {
                        OnClick();
                    }
                }
            }
        }

        protected virtual void OnClick()
        {
        }
    }
}
