/*
 * Declares the Simon Says event messages sent through the global event bus, all implementing
 * SSIEvent. Most carry no data and only mark a moment in the game flow. The button events carry
 * the button shown or tapped, and the two animation events carry an animation controller.
 */
using UnityEngine;

namespace SimonSays
{
	public class ButtonShowedEvent : SSIEvent
	{
	}

	public class ShowButtonEvent : SSIEvent
	{
		public ShowButtonEvent(SSButton button)
		{
			Button = button;
		}
		
		/// <summary>
		/// Set only in the constructor; EyeAnimationController reads its ButtonPosition.
		/// </summary>
		public SSButton Button{get; private set;}
	}
	
	public class TapButtonEvent : SSIEvent
	{
		public TapButtonEvent(SSButton button)
		{
			Button = button;
		}
		
		public SSButton Button{get; private set;}
	}
	
	public class WrongButtonPressedEvent : SSIEvent
	{
	}
	
	public class RoundCompletedEvent : SSIEvent
	{
	}
	
	public class StartGameEvent : SSIEvent
	{
	}

	public class StartFreestyleEvent : SSIEvent
	{
	}

	public class StopFreestyleEvent : SSIEvent
	{
	}

	public class OnShowItemEvent : SSIEvent
	{
	}

	public class OnItemShowedEvent : SSIEvent
	{
	}

	public class OnShowAnimationPlayed : SSIEvent
	{
		public Utils.AnimationController AnimController;

		public OnShowAnimationPlayed(Utils.AnimationController animController)
		{
			AnimController = animController;
		}
	}

	public class OnHelpButtonPressed : SSIEvent
	{
	}

	public class OnTapAnimationPlayed : SSIEvent
	{
		public Utils.AnimationController AnimController;
		
		public OnTapAnimationPlayed(Utils.AnimationController animController)
		{
			AnimController = animController;
		}
	}
}
