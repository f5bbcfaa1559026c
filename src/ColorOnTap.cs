/*
 * Tints a set of sprites and Spine skeletons while the tap position lies on the tap area, and
 * restores them once it leaves. Update runs after the base Tap update and reads a world or UI tap
 * position each frame, depending on convertToWorldPoint. It then calls one of the two colour
 * methods, and colorChanged makes each switch happen once per entry or exit rather than on every
 * frame.
 */
using Spine.Unity;
using UnityEngine;
using Utils;

public class ColorOnTap : Tap
{
    private Color baseColor;
    [SerializeField] private Color tapColor = Color.gray;
    [SerializeField] private SpriteRenderer[] sprtRenderer;
    [SerializeField] private SkeletonAnimation[] skeletons;

    private bool colorChanged;

    protected override void Reset() {
		base.Reset();
        sprtRenderer = GetComponentsInChildren<SpriteRenderer>();
    }

    void Awake ()
    {
        // Restoring always writes white, whatever colour the sprites had in the scene.
        baseColor = Color.white;
    }

    protected override void Update() {
		base.Update();

		Vector2 tapPos = (convertToWorldPoint) ? TapUtils.GetWorldTapPosition() : TapUtils.GetUITapPosition();

		if (!TapUtils.OnTap(tapArea.bounds, tapPos) && colorChanged) {
            ChangeBackToNormal();
		} else if (TapUtils.OnTap(tapArea.bounds, tapPos) && !colorChanged) {
            ChangeToTapColor();
		}
    }

    protected void ChangeToTapColor ()
    {
        if (sprtRenderer != null)
        {
            for (int i = 0; i < sprtRenderer.Length; i++)
            {
                sprtRenderer[i].color = tapColor;
            }
        }

        if (skeletons != null)
        {
            foreach (SkeletonAnimation skeleton in skeletons)
            {
                // Skeletons get a fixed half-grey tint, so tapColor affects only the sprite
                // renderers.
                skeleton.Skeleton.r = .5f;
                skeleton.Skeleton.g = .5f;
                skeleton.Skeleton.b = .5f;
                skeleton.Skeleton.a = 1f;
            }
        }
        
        colorChanged = true;
    }

    protected void ChangeBackToNormal ()
    {
        if (sprtRenderer != null)
        {
            for (int i = 0; i < sprtRenderer.Length; i++)
            {
                sprtRenderer[i].color = baseColor;
            }
        }

        if (skeletons != null)
        {
            foreach (SkeletonAnimation skeleton in skeletons)
            {
                skeleton.Skeleton.r = 1f;
                skeleton.Skeleton.g = 1f;
                skeleton.Skeleton.b = 1f;
                skeleton.Skeleton.a = 1f;
            }
        }

        colorChanged = false;
    }
}
