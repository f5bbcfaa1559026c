/*
 * Runs one board's side of a turn-based Simon Says match. StartRound replays the sequence:
 * ShowButtonOrder raises ShowButtonEvent, then chains through OnShowButtonInvoke and
 * ShowButtonOrderDelayed on Invoke timers until every entry has been shown. The player must then
 * tap the sequence back. After a correct full repeat, the player picks one new button; it is
 * appended to the list and RoundCompletedEvent is raised. A wrong tap raises
 * WrongButtonPressedEvent, and a help event restarts the replay.
 */
using UnityEngine;
using System.Collections.Generic;
using Utils;

namespace SimonSays
{
	public class SSMultiplayerGameController : MonoBehaviour
	{
		private const string HELPBUTTONPATH = "MultiplayerHelpButton";

		float playTime = 0.0f;
		
		int maxRoundsWon = 0;
		
		int currentRound = 0;
		int currentButtonID;
		
		SSButton[] buttons;
		SSButton currentButton;
		
		/// <summary>
		/// MultiplayerGameHandler assigns the other board's list through SimonSays, so both boards
		/// share one sequence.
		/// </summary>
		List<int> simonSays;

		[SerializeField]
		SSInfo simonSaysInfo;
		
		int round;
		
		/// <summary>
		/// roundStarted marks the repeat phase and chooseButton the pick phase; taps while both are
		/// false are ignored.
		/// </summary>
		bool roundStarted;

		bool chooseButton;

		[SerializeField]
		GameObject indicators;


		GameObject helpButton;
		List<GameObject> helpButtons = new List<GameObject>();

		public List<int> SimonSays
		{
			get{return simonSays;}
			set{simonSays = value;}
		}
		
		public float PlayTime
		{
			get{return playTime;}
		}
		
		public float MaxRoundsWon
		{
			get{return maxRoundsWon;}
		}
		
		public SSButton CurrentButton
		{
			get{return currentButton;}
		}
		
		void Reset()
		{
			// Unity calls Reset in the editor when the component is added or reset, filling the
			// reference from the same GameObject.
			simonSaysInfo = GetComponent<SSInfo>();
		}
		
		void OnEnable()
		{
			buttons = simonSaysInfo.GetButtons();
			// A fresh, empty list is created on every enable.
			simonSays = new List<int>();

			helpButton = Resources.Load(HELPBUTTONPATH, typeof(GameObject)) as GameObject;
			SpawnHelpButtons();

			Utils.GlobalEvents.AddListener<TapEvent>(TapEventHandler);
			Utils.GlobalEvents.AddListener<OnHelpButtonPressed>(OnHelpButtonPressedEvent);
			Utils.GlobalEvents.AddListener<StartGameEvent>(OnStartGameEvent);
		}
		
		void OnDisable()
		{
			Utils.GlobalEvents.RemoveListener<TapEvent>(TapEventHandler);
			Utils.GlobalEvents.RemoveListener<OnHelpButtonPressed>(OnHelpButtonPressedEvent);
			Utils.GlobalEvents.RemoveListener<StartGameEvent>(OnStartGameEvent);
		}

		void SpawnHelpButtons()
		{
			// Destroys the previous help buttons, iterating backwards so removals don't shift
			// entries not yet visited.
			for(int i = helpButtons.Count - 1; i >= 0; i--)
			{
				Destroy(helpButtons[i]);
				helpButtons.Remove(helpButtons[i]);
			}

			//Start position -4, 11.5
			Vector3 position = new Vector3(-4, 11.5f, 0);
			Vector3 eulerAngles = Vector3.zero;

			// On a parent flipped vertically (scale 1, -1, 1), the buttons are turned 180 degrees
			// about z. The three buttons sit at local x -4, 0 and 4, all at y 11.5.
			if(transform.parent.localScale == new Vector3(1f, -1f, 1f))
			{
				eulerAngles.z = 180;
			}

			for(int i = 0; i < 3; i++)
			{
				GameObject instance = Instantiate(helpButton, Vector3.zero, helpButton.transform.rotation) as GameObject;
				instance.name = "HelpButton-" + i;
				instance.transform.parent = transform.parent;

				instance.transform.localPosition = position;
				instance.transform.eulerAngles = eulerAngles;

				position.x += 4;

				helpButtons.Add(instance);
			}
		}
		
		private void Update()
		{
			playTime += Time.deltaTime;
		}
		
		public void StartNewGame()
		{
			simonSays.Clear();
			currentButton = null;
			currentButtonID = 0;
			chooseButton = true;
			indicators.SetActive(true);
			// The event is global, so every enabled controller respawns its help buttons and round
			// counters listening for it reset.
			Utils.GlobalEvents.Invoke(new StartGameEvent());
		}

		public void StartRound()
		{
			roundStarted = false;
			round = 0;
			currentButtonID = 0;
			
			// Requires a non-empty sequence; the replay begins after 0.75 seconds.
			currentButton = buttons[simonSays[0]];
			Invoke("ShowButtonOrder", 0.75f);
		}
		
		void TapEventHandler(TapEvent obj)
		{
			if(roundStarted)
			{
				if(obj.Target == currentButton.gameObject)
				{
					if(DebugUtil.ShowDebugs)
					{
						Debug.Log("[SSMultiplayerGameController] Right button tapped");
					}
					Utils.GlobalEvents.Invoke(new TapButtonEvent(currentButton));
					Utils.GlobalEvents.Invoke(new OnPlayerTappedButton(currentButton));
					currentButtonID++;
					// For example, with three entries the third correct tap makes currentButtonID
					// 3, ending the repeat and switching to pick mode.
					if(currentButtonID < simonSays.Count)
					{
						currentButton = buttons[simonSays[currentButtonID]];
						if(DebugUtil.ShowDebugs)
						{
							Debug.Log("[SSMultiplayerGameController] Going to the next button!");
						}
					}
					else
					{
						round++;
						currentButton = null;
						roundStarted = false;
						chooseButton = true;
						indicators.SetActive(true);
					}
				}
				else
				{
					// A wrong tap counts only if it hits one of this board's buttons; taps on
					// anything else are ignored.
					foreach(SSButton button in buttons)
					{
						if(obj.Target == button.gameObject)
						{
							if(DebugUtil.ShowDebugs)
							{
								Debug.Log("[SSMultiplayerGameController] Wrong button tapped");
							}
							
							roundStarted = false;
							
							if(maxRoundsWon < round)
							{
								maxRoundsWon = round;
							}
							
							Utils.GlobalEvents.Invoke(new WrongButtonPressedEvent());
						}
					}
				}
			}
			else if(chooseButton)
			{
				// The tapped button's index is appended and RoundCompletedEvent is raised at once,
				// which hands the turn over.
				for(int i = 0; i < buttons.Length; i++)
				{
					if(buttons[i].gameObject == obj.Target)
					{
						indicators.SetActive(false);
						Utils.GlobalEvents.Invoke(new TapButtonEvent(buttons[i]));
						Utils.GlobalEvents.Invoke(new OnPlayerTappedButton(buttons[i]));
						simonSays.Add(i);
						chooseButton = false;
						FinishRound();
						if(DebugUtil.ShowDebugs)
						{
							Debug.Log("[SSMultiplayerGameController] Round completed added new button to list");
						}
					}
				}
			}
		}
		
		void ShowButtonOrder()
		{
			SSButton button = buttons[simonSays[currentButtonID]];
			if(!button.gameObject.activeInHierarchy)
			{
				button.gameObject.SetActive(true);
			}
			Utils.GlobalEvents.Invoke(new ShowButtonEvent(button));
			// The next step waits one frame's deltaTime.
			Invoke("OnShowButtonInvoke", Time.deltaTime);
		}
		
		void OnShowButtonInvoke()
		{
			if(DebugUtil.ShowDebugs)
			{
				
				Debug.Log("[SSGameController] Showing button: " + simonSays[currentButtonID]);
			}
			currentButtonID++;
			// The chain stops early if input has already begun. Otherwise, after the last entry,
			// the index rewinds so input checking starts at the first button.
			if(currentButtonID < simonSays.Count && !roundStarted)
			{
				Invoke("ShowButtonOrderDelayed", Time.maximumDeltaTime);
			}
			else
			{
				roundStarted = true;
				currentButtonID = 0;
				currentButton = buttons[simonSays[currentButtonID]];
			}
		}
		
		void ShowButtonOrderDelayed()
		{
			// The gap between shown buttons is AnimationLength divided by ShowDelayDevider, added
			// to the maximumDeltaTime wait before it.
			Invoke("ShowButtonOrder", simonSaysInfo.AnimationLength / simonSaysInfo.ShowDelayDevider);
		}
		
		void CheckAnimationOnFinishRound()
		{
			Invoke("FinishRound", simonSaysInfo.AnimationLength);
		}
		
		void FinishRound()
		{
			Utils.GlobalEvents.Invoke(new RoundCompletedEvent());
		}

		void OnHelpButtonPressedEvent(OnHelpButtonPressed evt)
		{
			// Cancelling all three pending steps keeps a single replay chain running before
			// restarting from the first entry.
			CancelInvoke("ShowButtonOrder");
			CancelInvoke("OnShowButtonInvoke");
			CancelInvoke("ShowButtonOrderDelayed");
			currentButtonID = 0;
			roundStarted = false;
			currentButton = null;
			ShowButtonOrder();
		}

		void OnStartGameEvent(StartGameEvent evt)
		{
			SpawnHelpButtons();
		}
	}
}
