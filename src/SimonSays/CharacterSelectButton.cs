/*
 * Character selection button: on click it runs the base Button handling and tells SelectCharacter
 * which character was picked. It also restarts a pulse that grows the scale 0.2 above its Awake
 * value in 0.01 steps per frame, then shrinks it back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Utils;
using SimonSays;

namespace SimonSays
{
    public class CharacterSelectButton : Button
    {
        [SerializeField]
        private SelectCharacter selectCharacter;

        [SerializeField]
        private SelectCharacter.Characters character;

        /// <summary>
        /// Scale at Awake; the coroutine resets to it before computing bigScale, so restarting
        /// mid-pulse starts from rest.
        /// </summary>
        private Vector3 oldScale;

        protected override void Awake()
        {
            base.Awake();

            oldScale = this.transform.localScale;
        }
        protected override void OnClick()
        {
            base.OnClick();

            // Stopping by name works only because the coroutine is also started by name.
            StopCoroutine("OnClickAnimation");
            StartCoroutine("OnClickAnimation");

            selectCharacter.ChooseCharacter(character);
        }

        private IEnumerator OnClickAnimation()
        {
            bool loop = true;
            bool big = true;

            this.transform.localScale = oldScale;

            Vector3 bigScale = this.transform.localScale + new Vector3(0.2f, 0.2f, 0.2f);

            while(loop)
            {
                // Unity's approximate Vector3 comparison lets about 20 float additions of 0.01
                // still match bigScale. The peak holds for one frame while big flips, and the loop
                // ends one frame after returning to oldScale.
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
}
