/*
 * Runs a two-player character picker. A pick is stored for whichever player is active. Player
 * one's very first pick hands control to player two. Each pick triggers a particle effect, and
 * when its particles arrive the player's slot art is updated. Once both players hold a character,
 * the play button appears. InstantiateCharacters then asynchronously loads one gameboard prefab
 * per chosen character behind a loading icon, and hides the picker.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimonSays;

public class SelectCharacter : MonoBehaviour
{
	public enum Characters
	{
		NONE,
		turtle,
		beaver,
		bees,
		birds,
		frogs
	}

	[SerializeField]
	SpriteRenderer[] playerSprites;
	[SerializeField]
	GameObject playButton;
	[SerializeField]
	Sprite[] buttonSprites;
	[SerializeField]
	FollowPathParticles[] buttonParticles, playerSelecters;
	[SerializeField]
	Utils.PlaySoundOnEnable backgroundMusic;

	int currentPlayerChoosing;
	Characters[] players = new Characters[2];

	bool playerOneChosenFirstTime = false;

	const string GAMEBOARDNAME = "MultiplayerGameboard-";
	const string LOADINGSCREENPATH = "LoadingIcon";

	List<int> playerArtUpdateList = new List<int>();

	public void InstantiateCharacters()
	{
		StartCoroutine(InstantiateGameboards());
	}

	IEnumerator InstantiateGameboards()
	{
		backgroundMusic.Stop();

		GameObject loadingScreen = Instantiate(Resources.Load(LOADINGSCREENPATH, typeof(GameObject))) as GameObject;

		Vector3 position = Vector3.zero;
		List<ResourceRequest> requests = new List<ResourceRequest>();

		for(int i = 0; i < 2; i++)
		{
			// The enum value becomes the resource suffix; for example, beaver (2) loads
			// "MultiplayerGameboard-2".
			int gameboardID = (int)players[i];
			string gameboardName = GAMEBOARDNAME + gameboardID;

			requests.Add(Resources.LoadAsync(gameboardName));
		}

		// Walks the requests from last to first. Player two's board (index 1) is therefore placed
		// first, at y 0, and flipped vertically. Player one's board follows at y 30. Removing the
		// current entry leaves the lower indices untouched.
		for(int i = requests.Count - 1; i >= 0; i--)
		{
			// Yields one frame at a time until this board's asynchronous load completes.
			while(!requests[i].isDone)
			{
				yield return null;
			}
			GameObject newPlayer = Instantiate(requests[i].asset, position, Quaternion.identity) as GameObject;
			newPlayer.transform.parent = transform.parent;

			if(i == 1)
			{
				newPlayer.transform.localScale = new Vector3(1f, -1f, 1f);
			}

			requests.Remove(requests[i]);
			position.y += 30;
		}
		
		gameObject.SetActive(false);

		Destroy(loadingScreen);
		yield return null;
	}

	public void ChangePlayer()
	{
		// Toggles between 0 and 1, greying the previous player's sprite and highlighting the new
		// one.
		playerSprites[currentPlayerChoosing].color = Color.gray;
		if(currentPlayerChoosing == 1)
			currentPlayerChoosing = 0;
		else
			currentPlayerChoosing = 1;

		playerSelecters[currentPlayerChoosing].Trigger();
		playerSprites[currentPlayerChoosing].color = Color.white;
	}

	public void ChangePlayer(int player)
	{
		// Does nothing if the requested player is already active, so the selecter effect is not
		// retriggered.
		if(currentPlayerChoosing != player)
		{
			playerSprites[currentPlayerChoosing].color = Color.gray;

			currentPlayerChoosing = player;

			playerSelecters[currentPlayerChoosing].Trigger();
			playerSprites[currentPlayerChoosing].color = Color.white;
		}
	}

	public void ChooseCharacter(Characters character)
	{		
		players[currentPlayerChoosing] = character;
		playerArtUpdateList.Add(currentPlayerChoosing);
		// Particle effects are laid out in blocks of five per player, in enum order without NONE.
		// For example, player 1 picking birds (4) triggers index 1*5 + (4-1) = 8.
		buttonParticles[(currentPlayerChoosing * 5) + ((int)character - 1)].Trigger();

		// Only player one's first pick switches automatically; later picks keep the current
		// player.
		if(currentPlayerChoosing == 0 && !playerOneChosenFirstTime)
		{
			ChangePlayer();
			playerOneChosenFirstTime = true;
		}
	}

	private void Awake()
	{
		foreach(FollowPathParticles fpp in buttonParticles)
		{
			fpp.onParticlesArrived += UpdateButtonArt;
		}
	}

	void UpdateButtonArt()
	{
		// Pending player indices are consumed first in, first out, one per particle arrival, so
		// art updates follow pick order. The sprite index is the enum value minus one.
		playerSprites[playerArtUpdateList[0]].sprite = buttonSprites[(int)players[playerArtUpdateList[0]]-1];
		playerArtUpdateList.RemoveAt(0);

		bool active = true;
		for(int i = 0; i < players.Length; i++)
		{
			if(players[i] == Characters.NONE)
			{
				active = false;
				break;
			}
		}
		if(active)
			OpenPlayButton();
	}

	void OpenPlayButton()
	{
		playButton.SetActive(true);
	}

	private void Start()
	{
		// currentPlayerChoosing starts at 0, so only player two begins greyed out.
		playerSprites[1].color = Color.gray;
	}
}
