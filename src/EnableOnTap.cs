/*
 * On a tap, after the base Tap handling, sets the configured GameObject active and the configured
 * behaviour enabled to enabledBool, skipping whichever is unassigned.
 */
using UnityEngine;
using Utils;

public class EnableOnTap : Tap
{
    [SerializeField]
    protected GameObject objectToActivate;
    [SerializeField]
    private MonoBehaviour behaviourToActivate;
    [SerializeField]
    private bool enabledBool;

    protected override void OnTap()
    {
        base.OnTap();

        if(objectToActivate != null)
        {
            objectToActivate.SetActive(enabledBool);
        }
        if(behaviourToActivate != null)
        {
            behaviourToActivate.enabled = enabledBool;
        }
    }
}
