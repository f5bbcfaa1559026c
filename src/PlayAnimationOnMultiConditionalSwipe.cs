/*
 * Plays a random animation when the multi-condition swipe becomes valid and a fallback when it
 * stops being valid, and adds up how long the swipe stays valid. Logging appears only when
 * DebugUtil.ShowDebugs is on.
 */
using UnityEngine;
using Utils;

public class PlayAnimationOnMultiConditionalSwipe : MonoBehaviour
{
    [SerializeField]
    private MultiConditionalSwipe multiSwipe;

    [SerializeField]
    private AnimationController animationController;

    [SerializeField]
    private string[] animationNames;

    [SerializeField]
    private string fallbackAnimationName;

    private bool animationPlaying;

    private float timeSwiped;

    /// <summary>
    /// Total seconds the swipe has been valid. It is never reset, so it sums across separate
    /// swipes.
    /// </summary>
    public float TimeSwiped
    {
        get { return timeSwiped; }
    }

    private void Reset()
    {
        multiSwipe = GetComponent<MultiConditionalSwipe>();
    }

    private void Start()
    {
        animationPlaying = false;
    }

    private void Update()
    {
        // Start Animation
        if (multiSwipe.IsValid)
        {
            if(!animationPlaying)
            {
                animationPlaying = true;

                // Picks an index from 0 to Length - 1; an empty name list throws.
                int randomAnimIndex = Random.Range(0, animationNames.Length);

                animationController.Play(animationNames[randomAnimIndex]);

                if (DebugUtil.ShowDebugs)
                {
                    Debug.Log("[PlayAnimationOnMultiConditionalSwipe] Setting animation: " +
                              animationNames[randomAnimIndex]);
                }
            }

            // Counts every valid frame, including the frame that started the animation.
            timeSwiped += Time.deltaTime;
        }
        else if (!multiSwipe.IsValid && animationPlaying)
        {
            animationController.Play(fallbackAnimationName);

            animationPlaying = false;

            if (DebugUtil.ShowDebugs)
            {
                Debug.Log("[PlayAnimationOnMultiConditionalSwipe] Playing fallback animation");
            }
        }
    }
}
