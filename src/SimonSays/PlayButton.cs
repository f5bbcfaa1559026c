/*
 * A button that starts gameboard loading through SelectCharacter and plays a pulse. The scale
 * grows by 0.01 per frame up to 0.2 above its resting size, then shrinks back.
 */
using UnityEngine;
using System.Collections;
using Utils;

namespace SimonSays
{
	public class PlayButton : Button
	{
		[SerializeField]
		SelectCharacter CharacterSelection;

		Vector3 oldScale;

		protected override void Awake()
		{
			base.Awake();
			oldScale = transform.localScale;
		}

		protected override void OnClick()
		{
			StartCoroutine(OnClickAnimation());
			CharacterSelection.InstantiateCharacters();
		}

		IEnumerator OnClickAnimation()
		{
			bool loop = true;
			bool big = true;
			// Resetting to the remembered scale makes a repeated click restart the pulse from the
			// resting size.
			transform.localScale = oldScale;
			Vector3 bigScale = transform.localScale + new Vector3(0.2f, 0.2f, 0.2f);
			while(loop)
			{
				// Unity's Vector3 equality is approximate, so the growth ends after about 20 steps
				// and the shrink returns to the rest size.
				if(transform.localScale != bigScale && big)
				{
					transform.localScale += new Vector3(0.01f, 0.01f, 0.01f);
				}
				else if(big)
				{
					big = false;
				}
				else if(!big && transform.localScale != oldScale)
				{
					transform.localScale -= new Vector3(0.01f, 0.01f, 0.01f);
				}
				else
				{
					loop = false;
				}
				
				yield return new WaitForEndOfFrame();
			}
			yield break;
		}
	}
}
