/*
 * Mirrors chosen animations. Each time the main controller begins an animation whose name matches
 * the object name of a listened entry, every other controller plays the same animation name.
 */
using UnityEngine;
using Utils;

public class PlayAnimationOnPlayAnimation : MonoBehaviour
{
    [SerializeField]
    private AnimationController animController;

    [SerializeField]
    private AnimationController[] otherControllers;

    [SerializeField]
    private AnimationEntry[] animationsToListenTo;

    private void Reset()
    {
        animController = GetComponent<AnimationController>();
    }

    private void OnEnable()
    {
        animController.OnAnimationBegin += PlayAnimation;
    }

    private void OnDisable()
    {
        animController.OnAnimationBegin -= PlayAnimation;
    }

    private void PlayAnimation()
    {
        foreach (var otherController in otherControllers)
        foreach (var anim in animationsToListenTo)
            if (anim.name == animController.AnimationName)
            {
                otherController.Play(animController.AnimationName);
                // Leaves only the inner loop, so each controller plays at most once per begin even
                // with duplicate entries.
                break;
            }
    }
}
