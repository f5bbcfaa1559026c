/*
 * Plays animationName interval seconds after start. When loop is set, it plays again each time
 * interval plus the animation's length has passed. Stop cancels whichever call is pending.
 */
using UnityEngine;
using Utils;

public class PlayAnimationOnInterval : MonoBehaviour
{
    [SerializeField]
    private string animationName;

    [SerializeField]
    private AnimationController animController;

    [SerializeField]
    private float interval;

    [SerializeField]
    private bool loop;

    private void Reset()
    {
        if (GetComponent<AnimationController>()) animController = GetComponent<AnimationController>();
    }

    private void Start()
    {
        Invoke("PlayAnimation", interval);
    }

    private void PlayAnimation()
    {
        animController.Play(animationName);

        if (loop)
            Invoke("LateInvoke", Time.deltaTime);
    }

    private void LateInvoke()
    {
        // AnimationLength is read one frame after Play. With an interval of 2 s and a 3 s
        // animation, starts come about 5 s apart.
        Invoke("PlayAnimation", interval + animController.AnimationLength);
    }

    public void Stop()
    {
        CancelInvoke("PlayAnimation");
        CancelInvoke("LateInvoke");
    }
}
