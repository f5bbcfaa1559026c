/*
 * Moves a marker towards the button the tutorial is focused on, reading SSTutorial's CurrentButton
 * and CurrentShowButton every frame. The marker is visible only while a tap is expected. During
 * the show it follows the shown button while hidden, and when neither button is set it stays
 * hidden and keeps following the last one.
 */
using UnityEngine;
using Utils;

namespace SimonSays
{
    public class SSTutorialIndicator : MonoBehaviour
    {
        #region Fields
        
        [SerializeField]
        private MeshRenderer thisRenderer;
        [SerializeField]
        SSTutorial gameController;
        [SerializeField]
        Vector3 offset;
        [SerializeField]
        float speed;

        private Vector3 currentOffset;

        SSButton currentButton;

        #endregion

        #region Methods

        // Update is called once per frame
        void Update()
        {
            if (gameController.CurrentButton != null)
            {
                thisRenderer.enabled = true;
                currentButton = gameController.CurrentButton;
            }
            else if (gameController.CurrentShowButton != null)
            {
                currentButton = gameController.CurrentShowButton;
                thisRenderer.enabled = false;
            }
            else
            {
                thisRenderer.enabled = false;
            }

            if (currentButton != null)
            {
                // Buttons in the bottom row use the offset lowered by 2 units on y.
                if (currentButton.ButtonPosition == SSButton.ButtonPlace.BottomLeft || currentButton.ButtonPosition == SSButton.ButtonPlace.BottomRight)
                {
                    currentOffset = offset;
                    currentOffset.y -= 2;
                }
                else
                {
                    currentOffset = offset;
                }

                // Lerp with speed times deltaTime covers a fraction of the remaining gap each
                // frame, so the marker eases in rather than moving at a constant speed. For
                // example, speed 5 at 0.02s per frame closes 10% of the gap per frame.
                transform.position = Vector3.Lerp(transform.position, currentButton.transform.position + currentOffset
                , speed * Time.deltaTime);
            }
        }

        #endregion
    }
}
