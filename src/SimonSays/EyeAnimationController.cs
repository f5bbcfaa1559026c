/*
 * Plays the eye animation whose configured button position matches the Simon Says button currently
 * in play. It reacts both when the game shows a button and when one is tapped. While enabled, it
 * listens for ShowButtonEvent and TapButtonEvent on the global event bus, and both handlers feed
 * the button's position into the same lookup.
 */
using UnityEngine;
using Utils;

namespace SimonSays
{
	public class EyeAnimationController : MonoBehaviour
	{
		[System.Serializable]
		struct Data
		{
			public SSButton.ButtonPlace position;
			public string animationName;
		}
		
		[SerializeField]
		AnimationController animationController;
		
		[SerializeField]
		Data[] animations;
		
		private void OnEnable()
		{
			if(DebugUtil.ShowDebugs)
			{
				Debug.Log("[EyeAnimationController] Adding Eventlisteners");
			}
			Utils.GlobalEvents.AddListener<ShowButtonEvent>(ShowButtonEventHandler);
			Utils.GlobalEvents.AddListener<TapButtonEvent>(TapButtonEventHandler);
		}
		
		private void OnDisable()
		{
			if(DebugUtil.ShowDebugs)
			{
				Debug.Log("[EyeAnimationController] Removing Eventlisteners");
			}
			Utils.GlobalEvents.RemoveListener<ShowButtonEvent>(ShowButtonEventHandler);
			Utils.GlobalEvents.RemoveListener<TapButtonEvent>(TapButtonEventHandler);
		}
		
		void ShowButtonEventHandler(ShowButtonEvent obj)
		{
			CheckButtonPosition(obj.Button.ButtonPosition);
		}
		
		void TapButtonEventHandler(TapButtonEvent obj)
		{
			CheckButtonPosition(obj.Button.ButtonPosition);
		}
		
		void CheckButtonPosition(SSButton.ButtonPlace buttonPosition)
		{
			// Scans the inspector table in order; the first entry with a matching position wins,
			// and a position with no entry plays nothing.
			for(int i = 0; i < animations.Length; i++)
			{
				if(animations[i].position == buttonPosition)
				{//Play the right animation
					animationController.Play(animations[i].animationName);
					break;
				}
			}
		}
	}
}
