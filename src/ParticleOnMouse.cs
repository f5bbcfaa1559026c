/*
 * Runs the base tap handling first, then moves objectToActivate to the tap point in world or UI
 * coordinates, as convertToWorldPoint selects.
 */
using Utils;
using UnityEngine;

public class ParticleOnMouse : EnableOnTap
{
    protected override void OnTap()
    {
        base.OnTap();

        Vector2 pos = convertToWorldPoint == true ? TapUtils.GetWorldTapPosition() : TapUtils.GetUITapPosition();
        objectToActivate.transform.position = pos;
    }
}
