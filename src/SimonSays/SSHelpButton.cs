/*
 * A help button that, when its own object is tapped, pulses its scale and raises
 * OnHelpButtonPressed, which makes the game controller replay the current sequence. In multiplayer
 * mode a tap counts only while MultiplayerGameHandler.canUseHelpButton is true. With destroyOnTap
 * set, the object is destroyed once the pulse ends.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace SimonSays
{
    [RequireComponent(typeof(Utils.Tap))]
    public class SSHelpButton : MonoBehaviour
    {
        #region SSHelpButton Variables
        [SerializeField]
        private bool destroyOnTap = false;
        [SerializeField]
        private bool isMultiplayer = false;
        private Vector3 oldScale;
        #endregion

        #region SSHelpButton Monobehaviour Callbacks
        private void OnEnable()
        {
            Utils.GlobalEvents.AddListener<Utils.TapEvent>(TapHandler);
            oldScale = transform.localScale;
        }

        private void OnDisable()
        {
            Utils.GlobalEvents.RemoveListener<Utils.TapEvent>(TapHandler);
        }
        #endregion

        #region SSHelpButton EventHandlers
        private void TapHandler(Utils.TapEvent evt)
        {
            if (evt.Target == gameObject)
            {
                // Single-player taps always pass; multiplayer taps need the shared flag.
                if ((isMultiplayer && MultiplayerGameHandler.canUseHelpButton) || !isMultiplayer)
                {
                    // Stopping by name before restarting means a quick second tap restarts the
                    // pulse from oldScale instead of running two pulses at once. This works only
                    // because the coroutine is also started by name.
                    StopCoroutine("OnClickAnimation");
                    StartCoroutine("OnClickAnimation");

                    Utils.GlobalEvents.Invoke<OnHelpButtonPressed>(new OnHelpButtonPressed());
                }
            }
        }
        #endregion

        #region SSHelpButton Functions
        private IEnumerator OnClickAnimation()
        {
            bool loop = true;
            bool big = true;
            transform.localScale = oldScale;
            Vector3 bigScale = transform.localScale + new Vector3(0.2f, 0.2f, 0.2f);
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
                yield return new WaitForEndOfFrame();
            }
            // Destroying after the loop lets the pulse finish before the object disappears; the
            // help event was already raised at the tap.
            if (destroyOnTap)
            {
                Destroy(gameObject);
            }
        }
        #endregion
    }
}
