/*
 * Raises the sorting order of the listed sprite and skeleton renderers by 10 while enabled,
 * drawing them above neighbours, and lowers it by the same amount on disable, so each enable and
 * disable pair restores the original orders.
 */
using UnityEngine;

public class ChangeSpriteLayer : MonoBehaviour {

    [SerializeField] private SpriteRenderer[] spriteRenderer;
    [SerializeField] private MeshRenderer[] skeletonRenderers;

    private void OnEnable()
    {
        for (int i = 0; i < spriteRenderer.Length; i++)
        {
            spriteRenderer[i].sortingOrder += 10;
        }
        for (int i = 0; i < skeletonRenderers.Length; i++)
        {
            skeletonRenderers[i].sortingOrder += 10;
        }
    }

    private void OnDisable()
    {
        for (int i = 0; i < spriteRenderer.Length; i++)
        {
            spriteRenderer[i].sortingOrder -= 10;
        }
        for (int i = 0; i < skeletonRenderers.Length; i++)
        {
            skeletonRenderers[i].sortingOrder -= 10;
        }
    }
}
