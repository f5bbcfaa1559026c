/*
 * An inspector-wired bundle describing one player's gameboard: its camera, game controller, win
 * and lose animations, and the objects hidden when it is not that player's turn. On Start it
 * announces itself through OnPlayerCreatedEvent, which MultiplayerGameHandler uses to register the
 * board, so player slots follow Start order.
 */
using UnityEngine;
using SimonSays;

namespace SimonSays
{
	public class SSMulitplayerInfo : MonoBehaviour
	{
		[SerializeField]
		Camera cam;
		[SerializeField]
		SSMultiplayerGameController gameController;

		[SerializeField]
		PlayRandomAnimation correctAnimations, wrongAnimations;

		[SerializeField, Tooltip("These objects will be disabled if it's not this players turn")]
		GameObject[] conflictObjects;

		public Camera Cam
		{
			get{return cam;}
		}

		public SSMultiplayerGameController GameController
		{
			get{return gameController;}
		}

		public PlayRandomAnimation CorrectAnimations
		{
			get{return correctAnimations;}
		}

		public PlayRandomAnimation WrongAnimations
		{
			get{return wrongAnimations;}
		}

		public GameObject[] ConflictObjects
		{
			get{return conflictObjects;}
		}

		private void Start()
		{
			Utils.GlobalEvents.Invoke(new OnPlayerCreatedEvent(this));
		}
	}
}
