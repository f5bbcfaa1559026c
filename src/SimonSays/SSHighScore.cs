/*
 * Shows the best Simon Says round reached on the current gameboard as two digit sprites. The score
 * is loaded from PlayerPrefs, under a key suffixed with GameboardStatus.currentGameboard, each
 * time the component is enabled. On enable and after each completed round it is compared with the
 * game controller's Round; when beaten, it is saved back and the particles play. The
 * StartGameEvent handler only redraws, without checking the round.
 */
using UnityEngine;

namespace SimonSays
{
    public class SSHighScore : MonoBehaviour
    {
        #region fields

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

        private int highScore;

        #endregion

        #region methods

        /// <summary>
        /// Unity editor hook that fills defaults when the component is added or reset. The
        /// controller is searched among the parent's children and the particles among this object's
        /// children.
        /// </summary>
        private void Reset()
        {
            gameController = transform.parent.GetComponentInChildren<SSGameController>();
            particles = GetComponentInChildren<ParticleSystem>();
        }

        private void OnEnable()
        {
            highScore = PlayerPrefs.GetInt("SSHighScore" + GameboardStatus.currentGameboard, 0);
            Utils.GlobalEvents.AddListener<RoundCompletedEvent>(UpdateCounter);
            Utils.GlobalEvents.AddListener<StartGameEvent>(UpdateCounter);
            // Draws the loaded score immediately, before any event arrives.
            UpdateCounter();
        }

        private void OnDisable()
        {
            Utils.GlobalEvents.RemoveListener<RoundCompletedEvent>(UpdateCounter);
            Utils.GlobalEvents.RemoveListener<StartGameEvent>(UpdateCounter);
        }

        private void UpdateCounter(RoundCompletedEvent evt)
        {
            if (highScore < gameController.Round)
            {
                highScore = gameController.Round;
                PlayerPrefs.SetInt("SSHighScore" + GameboardStatus.currentGameboard, highScore);
                particles.Play();
            }
        
            // A two-digit score uses both renderers. A one-digit score puts its only digit on the
            // right renderer (for example, 7 sets sprite 7 on the right) and leaves the left
            // sprite as it was. A score of 100 or more shows only its first two digits; for
            // example, 123 shows 1 and 2.
            if (highScore >= 10)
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
            if (highScore >= 10)
            {
                leftNumber.sprite = GetLeftNumber();
                rightNumber.sprite = GetRightNumber();
            }
            else
            {
                rightNumber.sprite = GetLeftNumber();
                // On game start the left digit is also reset to the zero sprite, which the other
                // handlers leave untouched.
                leftNumber.sprite = numbers[0];
            }
        }

        private void UpdateCounter()
        {
            if (highScore < gameController.Round)
            {
                highScore = gameController.Round;
                PlayerPrefs.SetInt("SSHighScore" + GameboardStatus.currentGameboard, highScore);
                particles.Play();
            }

            if (highScore >= 10)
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
        /// Takes the first character of the score's decimal text; for example, 42 gives sprite 4.
        /// </summary>
        private Sprite GetLeftNumber()
        {
            string text = highScore.ToString();
            int number = int.Parse(text[0].ToString());
            return numbers[number];
        }

        /// <summary>
        /// Takes the second character, so it is only valid for scores with at least two digits.
        /// </summary>
        private Sprite GetRightNumber()
        {
            string text = highScore.ToString();
            int number = int.Parse(text[1].ToString());
            return numbers[number];
        }

        #endregion
    }
}
