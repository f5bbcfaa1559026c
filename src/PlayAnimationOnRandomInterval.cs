/*
 * Plays animationName at random moments. A timer runs every frame, or only while listenAnimName is
 * playing. Once the timer passes minimumInterval the animation may fire; at maximumInterval it
 * always fires, and firing resets the timer.
 */
using UnityEngine;
using Utils;
using Debug = UnityEngine.Debug;

public class PlayAnimationOnRandomInterval : MonoBehaviour
{
    [SerializeField]
    private AnimationController animController;

    [SerializeField]
    private string animationName;

    [Range(0, 180)]
    [SerializeField]
    private int minimumInterval;

    [Range(1, 180)]
    [SerializeField]
    private int maximumInterval;

    [SerializeField]
    private bool onlyCountOnAnimName;

    [SerializeField]
    private string listenAnimName;

    private float timer;

    private void Update()
    {
        if (onlyCountOnAnimName)
        {
            if (animController.AnimationName == listenAnimName)
                timer += Time.deltaTime;
        }
        else
        {
            timer += Time.deltaTime;
        }

        CheckTimer();
    }

    private void CheckTimer()
    {
        if (timer >= minimumInterval)
        {
            int randomValue = Random.Range(0, 100);

            // Values 76 to 99 pass, so once the minimum is reached each frame has a 24% chance to
            // fire; at 60 fps it nearly always fires within a fraction of a second.
            if(randomValue > 75)
            {
                PlayAnimation();
            }else
            {
                if(timer >= maximumInterval)
                {
                    PlayAnimation();
                }
            }
        }
    }

    private void PlayAnimation()
    {
        timer = 0;

        animController.Play(animationName);
    }

    [ExecuteInEditMode]
    private void OnValidate()
    {
        // Keeps the range ordered when it is edited in the inspector: a minimum of 30 raises a
        // maximum of 10 to 30.
        if (minimumInterval > maximumInterval) maximumInterval = minimumInterval;
    }
}
