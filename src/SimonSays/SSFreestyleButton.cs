/*
 * A toggle button that switches freestyle mode. Each tap on its own object plays a grow-and-shrink
 * pulse, alternately raises StartFreestyleEvent or StopFreestyleEvent, and swaps the sprite to
 * match. The switched flag holds which event comes next, beginning with the start event.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace SimonSays
{
    [RequireComponent(typeof(Utils.Tap))]
    public class SSFreestyleButton : MonoBehaviour
    {
        #region SSFreestyleButton Variables
        [SerializeField]
        private SpriteRenderer buttonRenderer = null;
        [SerializeField]
        private Sprite freestyleSprite = null;
        [SerializeField]
        private Sprite simonSaysSprite = null;

        private bool switched = false;
        private Vector3 oldScale;
        #endregion

        #region SSFreestyleButton Monobehaviour Callbacks
        private void OnEnable()
        {
            Utils.GlobalEvents.AddListener<Utils.TapEvent>(TapEventHandler);
            // The resting scale is captured here and restored at the start of each pulse, so every
            // pulse begins from it.
            oldScale = transform.localScale;
        }

        private void OnDisable()
        {
            Utils.GlobalEvents.RemoveListener<Utils.TapEvent>(TapEventHandler);
        }
        #endregion

        #region SSFreestyleButton EventHandlers
        private void TapEventHandler(Utils.TapEvent evt)
        {
            if (evt.Target == gameObject)
            {
                StartCoroutine(OnClickAnimation());

                if (!switched)
                {
                    Utils.GlobalEvents.Invoke<StartFreestyleEvent>(new StartFreestyleEvent());
                    // The renderer is optional; without one the toggle still raises its events.
                    if (buttonRenderer != null)
                    {
                        buttonRenderer.sprite = simonSaysSprite;
                    }
                    switched = true;
                }
                else
                {
                    Utils.GlobalEvents.Invoke<StopFreestyleEvent>(new StopFreestyleEvent());
                    if (buttonRenderer != null)
                    {
                        buttonRenderer.sprite = freestyleSprite;
                    }
                    switched = false;
                }
            }
        }
        #endregion

        #region SSFreestyleButton functions
        private IEnumerator OnClickAnimation()
        {
            bool loop = true;
            bool big = true;
            transform.localScale = oldScale;
            Vector3 bigScale = transform.localScale + new Vector3(0.2f, 0.2f, 0.2f);
            // Grows by 0.01 per frame until the scale equals bigScale, spends one frame turning,
            // shrinks back to oldScale, then stops. Unity's Vector3 equality is approximate, so
            // from (1, 1, 1) growth stops at (1.2, 1.2, 1.2) after twenty frames despite float
            // rounding.
            while (loop)
            {
                if (transform.localScale != bigScale && big)
                {
                    transform.localScale += new Vector3(0.01f, 0.01f, 0.01f);
                }
                else if (big)
                {
                    big = false;
                }
                else if (!big && transform.localScale != oldScale)
                {
                    transform.localScale -= new Vector3(0.01f, 0.01f, 0.01f);
                }
                else
                {
                    loop = false;
                }
                // Waiting for the end of the frame makes each step take one rendered frame, so the
                // pulse length depends on frame rate.
                yield return new WaitForEndOfFrame();
            }
        }
        #endregion
    }
}
