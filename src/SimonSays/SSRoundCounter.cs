/*
 * Displays the Simon Says game controller's current Round as two digit sprites. It refreshes on
 * enable, after each completed round and at game start, and plays its particles whenever the round
 * is not zero.
 */
using UnityEngine;

namespace SimonSays
{
    public class SSRoundCounter : MonoBehaviour
    {
        #region Methods
        
        [SerializeField]
        private Sprite[] numbers;
        [SerializeField]
        private SpriteRenderer leftNumber;
        [SerializeField]
        private SpriteRenderer rightNumber;
        [SerializeField]
        private SSGameController gameController;
        [SerializeField]
        private ParticleSystem particles;

        /// <summary>
        /// Unity editor defaults, using the same lookup as the high score display: the controller
        /// from the parent's children, the particles from this object's children.
        /// </summary>
        private void Reset()
        {
            gameController = transform.parent.GetComponentInChildren<SSGameController>();
            particles = GetComponentInChildren<ParticleSystem>();
        }

        private void OnEnable()
        {
            Utils.GlobalEvents.AddListener<RoundCompletedEvent>(UpdateCounter);
            Utils.GlobalEvents.AddListener<StartGameEvent>(UpdateCounter);
            UpdateCounter();
        }

        private void OnDisable()
        {
            Utils.GlobalEvents.RemoveListener<RoundCompletedEvent>(UpdateCounter);
            Utils.GlobalEvents.RemoveListener<StartGameEvent>(UpdateCounter);
        }

        private void UpdateCounter(RoundCompletedEvent evt)
        {
            // Round 0 is drawn without a particle burst.
            if(gameController.Round != 0)
                particles.Play();

            // For example, round 12 shows 1 on the left and 2 on the right. Round 5 sets sprite 5
            // on the right and leaves the left sprite unchanged; only the StartGameEvent handler
            // clears it to zero.
            if (gameController.Round >= 10)
            {
                leftNumber.sprite = GetLeftNumber();
                rightNumber.sprite = GetRightNumber();
            }
            else
            {
                rightNumber.sprite = GetLeftNumber();
            }
        }

        private void UpdateCounter(StartGameEvent evt)
        {
            if(gameController.Round != 0)
                particles.Play();

            if (gameController.Round >= 10)
            {
                leftNumber.sprite = GetLeftNumber();
                rightNumber.sprite = GetRightNumber();
            }
            else
            {
                rightNumber.sprite = GetLeftNumber();
                leftNumber.sprite = numbers[0];
            }
        }

        private void UpdateCounter()
        {
            if (gameController.Round != 0)
                particles.Play();

            if (gameController.Round >= 10)
            {
                leftNumber.sprite = GetLeftNumber();
                rightNumber.sprite = GetRightNumber();
            }
            else
            {
                rightNumber.sprite = GetLeftNumber();
            }
        }

        /// <summary>
        /// First character of the round's decimal text; for example, 12 gives sprite 1.
        /// </summary>
        private Sprite GetLeftNumber()
        {
            string text = gameController.Round.ToString();
            int number = int.Parse(text[0].ToString());
            return numbers[number];
        }

        /// <summary>
        /// Second character, so it is only valid once the round has two digits.
        /// </summary>
        private Sprite GetRightNumber()
        {
            string text = gameController.Round.ToString();
            int number = int.Parse(text[1].ToString());
            return numbers[number];
        }

        #endregion
    }
}
