/*
 * Plays a rarity-weighted random reaction animation when a wrong button is pressed, unless enough
 * rounds have been completed since the last mistake. On enable it sorts its animations into
 * per-rarity lists, and it counts RoundCompletedEvents in round. On each WrongButtonPressedEvent
 * it decides whether to play and then resets the count.
 */
using UnityEngine;

namespace SimonSays
{
    public class PlayAnimationOnWrongButton : MonoBehaviour
    {
        [SerializeField] private Utils.AnimationController animationController;

        [SerializeField]
        private int uncommonPercentage;

        [SerializeField]
        private int rarePercentage;

        [SerializeField]
        private int legendaryPercentage;

        [SerializeField]
        private Animation[] animations;

        /// <summary>
        /// Rounds completed since the last wrong press: raised by RoundCompletedEvent and zeroed by
        /// every wrong press, whether or not it played.
        /// </summary>
        private int round;
        [SerializeField] private bool stopAfterRounds = true;
        [SerializeField] private int roundsToStop = 5;

        private enum rarity
        {
            common,
            uncommon,
            rare,
            legendary
        }

        [System.Serializable]
        struct Animation
        {
            public string Name;
            public rarity Rarity;
        }

        /// <summary>
        /// Filled on every enable without clearing, so re-enabling duplicates each entry; equal
        /// duplication keeps each tier's pick uniform.
        /// </summary>
        private System.Collections.Generic.List<string> commonAnimations = new System.Collections.Generic.List<string>();

        private System.Collections.Generic.List<string> uncommonAnimations = new System.Collections.Generic.List<string>();

        private System.Collections.Generic.List<string> rareAnimations = new System.Collections.Generic.List<string>();

        private System.Collections.Generic.List<string> legendaryAnimations = new System.Collections.Generic.List<string>();

        private void AssignAnimations()
        {
            for (int i = 0; i < animations.Length; i++)
            {
                switch (animations[i].Rarity)
                {
                    case rarity.uncommon:
                        uncommonAnimations.Add(animations[i].Name);
                        break;
                    case rarity.rare:
                        rareAnimations.Add(animations[i].Name);
                        break;
                    case rarity.legendary:
                        legendaryAnimations.Add(animations[i].Name);
                        break;
                    case rarity.common:
                        commonAnimations.Add(animations[i].Name);
                        break;
                }
            }
        }

        // --- Unity messages --- //
        private void OnEnable()
        {
            if (Utils.DebugUtil.ShowDebugs)
            {
                Debug.Log ("[PlayAnimationOnWrongButton] Adding Eventlisteners");
            }

            AssignAnimations();

            Utils.GlobalEvents.AddListener<WrongButtonPressedEvent>(WrongButtonPressedEventHandler);
            Utils.GlobalEvents.AddListener<RoundCompletedEvent>(OnRoundCompletedEvent);
        }

        private void OnDisable()
        {
            if (Utils.DebugUtil.ShowDebugs)
            {
                Debug.Log ("[PlayAnimationOnWrongButton] Removing Eventlisteners");
            }

            Utils.GlobalEvents.RemoveListener<WrongButtonPressedEvent>(WrongButtonPressedEventHandler);
            Utils.GlobalEvents.RemoveListener<RoundCompletedEvent>(OnRoundCompletedEvent);
        }

        private void OnRoundCompletedEvent(RoundCompletedEvent evt)
        {
            round ++;
        }

        private void WrongButtonPressedEventHandler(WrongButtonPressedEvent obj)
        {
            // With roundsToStop set to 5, a mistake after five or more completed rounds plays
            // nothing, while one after four rounds plays. With stopAfterRounds off, every mistake
            // plays.
            if (!(stopAfterRounds && round >= roundsToStop))
                PlayAnimation();
            
            round = 0;
        }

        private void PlayAnimation()
        {
            // The roll is a whole number from 0 to 99, checked against cumulative thresholds. With
            // uncommon 40, rare 15 and legendary 5, rolls 41–99 pick common, 16–40 uncommon, 6–15
            // rare and 0–5 legendary.
            int getRarityNum = Random.Range(0, 100);

            // Commons SHOW
            if (getRarityNum > uncommonPercentage)
            {
                animationController.Play(commonAnimations[Random.Range(0, commonAnimations.Count)]);
            }
            // UNCOMMONS SHOW
            else if (uncommonAnimations.Count > 0 && getRarityNum > rarePercentage)
            {
                // Reached only when uncommons exist and the roll beats the rare threshold; if the
                // uncommon tier is empty, the roll goes on to the rare check instead.
                animationController.Play(uncommonAnimations[Random.Range(0, uncommonAnimations.Count)]);
            }
            // RARES SHOW
            else if (rareAnimations.Count > 0 && getRarityNum > legendaryPercentage)
            {
                animationController.Play(rareAnimations[Random.Range(0, rareAnimations.Count)]);
            }
            // LEGENDARYS SHOW
            else if (legendaryAnimations.Count > 0)
            {
                animationController.Play(legendaryAnimations[Random.Range(0, legendaryAnimations.Count)]);
            }
            else
            {
                // Also reached when every rarer tier is empty; commonAnimations needs at least one
                // name here, because indexing an empty list throws.
                animationController.Play(commonAnimations[Random.Range(0, commonAnimations.Count)]);
            }
        }
    }
}
