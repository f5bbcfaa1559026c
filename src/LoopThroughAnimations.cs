/*
 * Previews a character's animations by playing them in turn with a pause between them; UI controls
 * change the pause and switch characters. PlayNextAnimation and PlayAnimation schedule each other
 * with Invoke, which forms the loop. Switching controllers cancels the pending step, hides the old
 * character's parent object, shows the new one and reloads the entry list from the new
 * controller's children.
 */
using UnityEngine;
using UnityEngine.UI;
using Utils;

public class LoopThroughAnimations : MonoBehaviour
{
    [SerializeField]
    private Slider slider;

    [SerializeField]
    private Text valueText;

    [SerializeField]
    private Text animationNameText;

    [SerializeField]
    private AnimationController animController;

    [SerializeField]
    private AnimationEntry[] animationEntries;

    [SerializeField]
    private AnimationController[] allAnimControllers;

    /// <summary>
    /// Starts at -1 so that the first PlayNextAnimation plays entry 0.
    /// </summary>
    private int counter = -1;

    private int currentAnimationController;

    private float loopDelay;

    private AudioManager audioManager;

    private void OnEnable()
    {
        audioManager = Dependencies.Get<AudioManager>();
    }

    // Use this for initialization
    private void Start()
    {
        PlayNextAnimation();
    }

    public void SetAnimationController(AnimationController controller)
    {
        CancelInvoke("PlayNextAnimation");
        CancelInvoke("PlayAnimation");

        audioManager.StopAll(true, false);
        
        counter = -1;

        animController.transform.parent.gameObject.SetActive(false);

        controller.transform.parent.gameObject.SetActive(true);
        
        animController = controller;

        // The new entry list must not be empty, or the indexing in PlayNextAnimation throws.
        animationEntries = controller.GetComponentsInChildren<AnimationEntry>();

        PlayNextAnimation();
    }

    public void SetLoopSpeed()
    {
        loopDelay = slider.value;
        valueText.text = "Animatie WachtTijd: " + slider.value;
    }

    public void NextAnimationController()
    {
        currentAnimationController++;

        if (currentAnimationController > allAnimControllers.Length - 1) currentAnimationController = 0;

        SetAnimationController(allAnimControllers[currentAnimationController]);
    }

    public void PreviousAnimationController()
    {
        currentAnimationController--;

        if (currentAnimationController < 0) currentAnimationController = allAnimControllers.Length - 1;

        SetAnimationController(allAnimControllers[currentAnimationController]);
    }

    private void PlayAnimation()
    {
        Invoke("PlayNextAnimation", animController.AnimationLength);
    }

    private void PlayNextAnimation()
    {
        CancelInvoke("PlayNextAnimation");

        counter++;

        // Wraps past the last entry: with 3 entries the order is 0, 1, 2, 0.
        if (counter > animationEntries.Length - 1) counter = 0;

        animController.Play(animationEntries[counter].Animation);

        animationNameText.text = animationEntries[counter].Animation;

        // The next start comes loopDelay plus one frame later, then AnimationLength more through
        // PlayAnimation. With a delay of 1 s and a 2 s animation, starts are about 3 s apart.
        Invoke("PlayAnimation", loopDelay + Time.deltaTime);
    }
}
