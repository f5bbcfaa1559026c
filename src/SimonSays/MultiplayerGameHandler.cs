/*
 * Coordinates a two-player, turn-based Simon Says match across two gameboards. Each board
 * announces itself through OnPlayerCreatedEvent; the first two are stored in arrival order, and
 * the second arrival starts a game with a random first player. Each RoundCompletedEvent passes the
 * turn to the other board: it shares the sequence list, retags the cameras, toggles the turn
 * pointers and flips the border. A WrongButtonPressedEvent ends the match. The player whose turn
 * it was loses, fireworks play over the other board, and a new game starts afterwards if the
 * finished flag is still set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace SimonSays
{
	public class MultiplayerGameHandler : MonoBehaviour
	{
		[SerializeField]
		GameObject backButton, replayButton, UICanvas, border;

		[SerializeField]
		GameObject[] rockets;

		[SerializeField]
		FollowPath[] boxPaths;
		[SerializeField]
		GameObject[] pointers;
		[SerializeField]
		GameObject shadow;

		/// <summary>
		/// Per-board references copied from an SSMulitplayerInfo, plus the box path and pointer
		/// chosen by arrival order.
		/// </summary>
		[System.Serializable]
		struct Data
		{
			public Players player;
			public Camera camera;
			public SSMultiplayerGameController gameController;
			public GameObject[] objects;
			public FollowPath boxPath;
			public GameObject pointer;
			public PlayRandomAnimation correctAnimations, wrongAnimations;
		}

		/// <summary>
		/// player01 and player02 equal 0 and 1, and the code casts them directly to indices into
		/// players.
		/// </summary>
		enum Players
		{
			player01,
			player02,
			finished
		}

		List<Data> players = new List<Data>();

		Players currentPlayer;

		/// <summary>
		/// Static, so shared across instances. It is set true on each turn handover and false when
		/// a game starts or finishes.
		/// </summary>
		public static bool canUseHelpButton = false;
		bool finished = false;

		private void OnEnable()
		{
			Utils.GlobalEvents.AddListener<OnPlayerCreatedEvent>(OnPlayerCreatedEventHandler);
			Utils.GlobalEvents.AddListener<RoundCompletedEvent>(OnRoundCompletedEvent);
			Utils.GlobalEvents.AddListener<WrongButtonPressedEvent>(OnWrongButtonPressedEvent);
		}

		private void OnDisable()
		{
			Utils.GlobalEvents.RemoveListener<OnPlayerCreatedEvent>(OnPlayerCreatedEventHandler);
			Utils.GlobalEvents.RemoveListener<RoundCompletedEvent>(OnRoundCompletedEvent);
			Utils.GlobalEvents.RemoveListener<WrongButtonPressedEvent>(OnWrongButtonPressedEvent);
		}

		private void OnPlayerCreatedEventHandler(OnPlayerCreatedEvent evt)
		{
			// A third or later board is ignored apart from a warning.
			if(players.Count < 2)
			{
				SSMulitplayerInfo playerInfo = evt.playerInfo;
				Data newData = new Data();
				newData.camera = playerInfo.Cam;
				newData.gameController = playerInfo.GameController;
				newData.objects = playerInfo.ConflictObjects;
				// Arrival order decides the slot: the first board becomes player01 and gets
				// boxPaths[0] and pointers[0].
				newData.player = (Players)players.Count;
				newData.boxPath = boxPaths[players.Count];
				newData.pointer = pointers[players.Count];
				newData.correctAnimations = playerInfo.CorrectAnimations;
				newData.wrongAnimations = playerInfo.WrongAnimations;
				players.Add(newData);

				if(players.Count == 2)
				{
					Debug.Log("[MultiplayerGameHandler] 2 players detected starting game!");
					UICanvas.SetActive(true);
					shadow.SetActive(true);
					StartNewGame();
				}
			}
			else
			{
				Debug.LogWarning("[MultiplayerGameHandler] To many players detected!");
			}
		}

		public void StartNewGame()
		{
			finished = false;
			canUseHelpButton = false;
			// The replay button is only swapped back for the back button when it is showing, as it
			// is after a finished game.
			if(replayButton.activeInHierarchy)
			{
				replayButton.SetActive(false);
				backButton.SetActive(true);
			}

			for(int playerData = 0; playerData < players.Count; playerData++)
			{
				// The camera tag and pointer are reset inside the inner loop, so they change only
				// for boards with at least one conflict object.
				for(int obj = 0; obj < players[playerData].objects.Length; obj++)
				{
					players[playerData].objects[obj].SetActive(false);
					players[playerData].camera.tag = "Untagged";
					players[playerData].pointer.SetActive(false);
				}
			}

			// The integer overload excludes the upper bound, giving 0 or 1.
			int randomPlayer = Random.Range(0, 2);
			StartGame((Players)randomPlayer);
		}

		private void OnRoundCompletedEvent(RoundCompletedEvent evt)
		{
			SwitchPlayer();
		}

		void SwitchPlayer()
		{
			switch(currentPlayer)
			{
				case Players.player01:
					GoToNextRound(Players.player02);
					break;
				case Players.player02:
					GoToNextRound(Players.player01);
					break;
			}
		}

		void StartGame(Players player)
		{
			currentPlayer = player;

			for(int playerData = 0; playerData < players.Count; playerData++)
			{
				// The starting board shows its objects and hides its pointer; the other board's
				// pointer is shown.
				if(players[playerData].player == currentPlayer)
				{
					for(int obj = 0; obj < players[playerData].objects.Length; obj++)
					{
						players[playerData].objects[obj].SetActive(true);
					}
					players[playerData].pointer.SetActive(false);
				}
				else
				{
					players[playerData].pointer.SetActive(true);
				}
			}

			// The MainCamera tag is what Camera.main looks up, so this makes the active board's
			// camera the main one.
			players[(int)currentPlayer].camera.tag = "MainCamera";
			players[(int)currentPlayer].boxPath.Trigger();
			// The border scale is -1 on x for player01 and 1 for player02.
			if(currentPlayer == Players.player01)
			{
				border.transform.localScale = new Vector3(-1f, 1f, 1f);
			}
			else
			{
				border.transform.localScale = new Vector3(1f, 1f, 1f);
			}
			players[(int)currentPlayer].gameController.StartNewGame();
		}

		void GoToNextRound(Players player)
		{
			canUseHelpButton = true;

			players[(int)currentPlayer].pointer.SetActive(true);

			players[(int)currentPlayer].camera.tag = "Untagged";
			players[(int)player].camera.tag = "MainCamera";
			players[(int)player].boxPath.Trigger();
			players[(int)player].pointer.SetActive(false);
			// The scale is chosen from the outgoing player, so handing over to player02 gives 1,
			// matching what StartGame sets for player02.
			if(currentPlayer == Players.player01)
			{
				border.transform.localScale = new Vector3(1f, 1f, 1f);
			}
			else
			{
				border.transform.localScale = new Vector3(-1f, 1f, 1f);
			}

			for(int playerData = 0; playerData < players.Count; playerData++)
			{
				if(players[playerData].player == currentPlayer)
				{
					for(int obj = 0; obj < players[playerData].objects.Length; obj++)
					{
						players[playerData].objects[obj].SetActive(false);
					}
				}
				else if(players[playerData].player == player)
				{
					for(int obj = 0; obj < players[playerData].objects.Length; obj++)
					{
						players[playerData].objects[obj].SetActive(true);
					}
				}
			}

			// The incoming controller receives the same list instance, so the sequence, including
			// the button just added, carries over.
			players[(int)player].gameController.SimonSays = players[(int)currentPlayer].gameController.SimonSays;

			// currentPlayer is updated only here, because every step above indexes the outgoing
			// board through it.
			currentPlayer = player;
			players[(int)currentPlayer].gameController.StartRound();
		}

		private void OnWrongButtonPressedEvent(WrongButtonPressedEvent evt)
		{
			FinishGame();
		}

		void FinishGame()
		{
			for(int playerData = 0; playerData < players.Count; playerData++)
			{
				players[playerData].pointer.SetActive(false);
			}

			canUseHelpButton = false;
			finished = true;

			StartCoroutine(Fireworks());
			replayButton.SetActive(true);
			backButton.SetActive(false);

		}

		IEnumerator Fireworks()
		{
			Vector3 spawnPosition = Vector3.zero;
			// currentPlayer is still the player who tapped wrong, so the other board plays the win
			// animation and gets the fireworks.
			if(currentPlayer == Players.player01)
			{
				spawnPosition = players[1].camera.transform.position;
				
				players[1].correctAnimations.Play();
				players[0].wrongAnimations.Play();
				
				players[1].boxPath.Trigger();
				
				// The spawn point is 17 units below board index 1's camera, or 17 units above
				// board index 0's camera.
				spawnPosition.y -= 17;
			}
			else
			{
				spawnPosition = players[0].camera.transform.position;
				
				players[0].correctAnimations.Play();
				players[1].wrongAnimations.Play();
				
				players[0].boxPath.Trigger();
				
				spawnPosition.y += 17;
			}
			
			spawnPosition.z = 0;

			// Launches eight rockets. The integer Random.Range returns 5 to 9, which times 0.1
			// gives a gap of 0.5 to 0.9 seconds between launches.
			for(int i = 0; i < 8; i++)
			{
				
				int randomRocket = Random.Range(0, rockets.Length);
				GameObject rocket = Instantiate(rockets[randomRocket], spawnPosition, rockets[randomRocket].transform.rotation) as GameObject;
				if(currentPlayer == Players.player02)
					rocket.GetComponent<FireworksRocket>().SetRandomHeight(-25, -32);
				float random = Random.Range(5, 10);
				random *= 0.1f;

				yield return new WaitForSeconds(random);
			}
			
			// If StartNewGame ran during the fireworks, finished is false and no second restart
			// happens.
			if(finished)
				StartNewGame();
		}
	}
}
