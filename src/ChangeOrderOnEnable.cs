/*
 * Shifts the sprite's sorting order by layerChange while enabled and undoes the same shift on
 * disable.
 */
using UnityEngine;
using Utils;

public class ChangeOrderOnEnable : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer spriteRenderer;
    [SerializeField]
    private int layerChange;

    private void OnEnable()
    {
        spriteRenderer.sortingOrder += layerChange;
    }

    private void OnDisable()
    {
        spriteRenderer.sortingOrder -= layerChange;
    }
}
