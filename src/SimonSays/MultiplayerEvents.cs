/*
 * Event payloads in the SSIEvent family: one carries the info of a newly created multiplayer
 * player, the other the SSButton a player tapped.
 */
using UnityEngine;
using SimonSays;
using Utils;
using UnityEngine.UI;

namespace SimonSays
{
    public class OnPlayerCreatedEvent : SSIEvent
    {
        public SSMulitplayerInfo playerInfo;

        public OnPlayerCreatedEvent(SSMulitplayerInfo playerInfo)
        {
            this.playerInfo = playerInfo;
        }
    }

    public class OnPlayerTappedButton : SSIEvent
    {
        public SSButton Button;

        public OnPlayerTappedButton(SSButton button)
        {
            this.Button = button;
        }
    }

}
