/*
 * Cycles a SpriteRenderer through a sprite array with InvokeRepeating, playing a set number of
 * passes or looping, and can disable itself or its GameObject when the last pass ends. Enabling
 * starts playback when playOnAwake is set; disabling cancels the repeating call.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class SpriteAnimation : MonoBehaviour
{
    [SerializeField] private SpriteRenderer spriteRenderer;
    [SerializeField] private Sprite[] sprites;
    [SerializeField] private float timeBetweenSprites;
    [SerializeField] private bool DisableThisOnComplete;
    [SerializeField] private bool DisablegameobjectOnComplete;
    [SerializeField] private bool looping;
    [SerializeField] private bool playOnAwake = true;
    [SerializeField] private int timesToPlay = 1;
    private int currentSprite;
    private int currentAnimationsPlayedCount;

    private void Reset()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    private void OnEnable()
    {
        if(playOnAwake)
        {
            Play(timesToPlay, looping);
        }
    }

    public void Play(int timesToPlay = 1, bool isLooping = false)
    {
        if(!isLooping)
        {
           this.timesToPlay = timesToPlay;
        }
        else
        {
            // A count of -1 never equals a pass count, so the pass limit never ends playback.
            this.timesToPlay = -1;
        }
        currentAnimationsPlayedCount = 0;
        // Starting at -1 lets the first tick, at time zero, show sprite 0.
        currentSprite = -1;
        InvokeRepeating("ChangeSprite", 0f, timeBetweenSprites);
    }

    public void OnDisable()
    {
        CancelInvoke("ChangeSprite");
    }

    private void ChangeSprite()
    {
        currentSprite++;
        // Example with four sprites and timesToPlay 2: ticks show 0 to 3, wrap to pass 1 and show
        // 0 again, then the second wrap makes pass 2 and stops, leaving sprite 3 on screen.
        if (currentSprite >= sprites.Length)
        {
            currentAnimationsPlayedCount++;
            if (!looping && DisablegameobjectOnComplete)
            {
                if(timesToPlay == currentAnimationsPlayedCount)
                {
                    currentSprite = 0;
                    gameObject.SetActive(false);
                    OnDisable();
                    return;
                }
            }

            if (!looping && DisableThisOnComplete)
            {
                if (timesToPlay == currentAnimationsPlayedCount)
                {
                    currentSprite = 0;
                    enabled = false;
                    OnDisable();
                    return;
                }
            }

            currentSprite = 0;
            if(!looping && timesToPlay == currentAnimationsPlayedCount)
            {
                OnDisable();
                return;
            }
            spriteRenderer.sprite = sprites[currentSprite];
        }
        else
        {
            spriteRenderer.sprite = sprites[currentSprite];
        }
    }


}
