/*
 * A button that, on click, tells SelectCharacter to switch to the configured player index. It also
 * plays a pulse that grows the button's scale by 0.2 in 0.01 steps, one step per frame, and then
 * shrinks it back.
 */
using SimonSays;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Utils;

public class ChangePlayerButton : Button
{
    [SerializeField]
    private SelectCharacter characterSelect;

    [SerializeField]
    private int player;

    /// <summary>
    /// Scale recorded in Awake; OnClick snaps back to it before restarting the pulse, so an
    /// interrupted pulse doesn't leave the button enlarged.
    /// </summary>
    private Vector3 restScale;

    protected override void Awake()
    {
        base.Awake();
        restScale = this.transform.localScale;
    }

    protected override void OnClick()
    {
        // StopCoroutine by name only stops coroutines started by name, which is why StartCoroutine
        // also uses the string.
        StopCoroutine("OnClickAnimation");
        this.transform.localScale = restScale;
        StartCoroutine("OnClickAnimation");
        characterSelect.ChangePlayer(player);
    }

    private IEnumerator OnClickAnimation()
    {
        bool loop = true;
        bool big = true;

        Vector3 bigScale    = this.transform.localScale + new Vector3(0.2f, 0.2f, 0.2f);
        Vector3 oldScale    = this.transform.localScale;

        while(loop)
        {
            // Unity's Vector3 != is approximate, so after about 20 steps of 0.01 the accumulated
            // float error still counts as reaching bigScale. Shrinking then takes about 20 more
            // frames.
            if(this.transform.localScale != bigScale && big)
            {
                this.transform.localScale += new Vector3(0.01f, 0.01f, 0.01f);
            }
            else if(big)
            {
                big = false;
            }
            else if(!big && this.transform.localScale != oldScale)
            {
                this.transform.localScale -= new Vector3(0.01f, 0.01f, 0.01f);
            }
            else
            {
                loop = false;
            }
            yield return new WaitForEndOfFrame();
        }
    }
}
