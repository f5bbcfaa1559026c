/*
 * Plays a random animation when the area swipe becomes valid and a fallback when it stops being
 * valid. It reacts only to these changes, not to every frame the swipe is held.
 */
using UnityEngine;
using Utils;

public class PlayAnimationOnAreaSwipe : MonoBehaviour
{
    [SerializeField]
    private AreaSwipe areaSwipe;

    [SerializeField]
    private AnimationController animationController;

    [SerializeField]
    private string[] animationNames;

    [SerializeField]
    private string fallbackAnimationName;

    private bool animationPlaying;

    private void Reset()
    {
        // The editor's Reset fills in the swipe from the same object.
        areaSwipe = GetComponent<AreaSwipe>();
    }

    private void Start()
    {
        animationPlaying = false;
    }

    private void Update()
    {
        // Start Animation
        if (areaSwipe.IsValid && !animationPlaying)
        {
            animationPlaying = true;

            // Integer Random.Range excludes the upper bound, so any index from 0 to Length - 1 can
            // be picked; animationNames must not be empty.
            int randomAnimIndex = Random.Range(0, animationNames.Length);

            animationController.Play(animationNames[randomAnimIndex]);

            Debug.Log("[PlayAnimationOnAreaSwipe] Setting animation: " + animationNames[randomAnimIndex]);
        }
        else if (!areaSwipe.IsValid && animationPlaying)
        {
            animationController.Play(fallbackAnimationName);

            animationPlaying = false;
        }
    }
}
