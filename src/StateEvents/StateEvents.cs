/*
 * Empty marker classes implementing IEvent and IStateEvent, so each carries no data and only its
 * type tells them apart. Seven are grouped under the gameboard heading and four under the main
 * menu heading.
 */
using Utils;

namespace StateEvents
{
    //Gameboard Navigation

    public class GoToGameboardOneEvent: IEvent, IStateEvent
    {
    }
    public class GoToGameboardTwoEvent: IEvent, IStateEvent
    {
    }
    public class GoToGameboardThreeEvent: IEvent, IStateEvent
    {
    }
    public class GoToGameboardFourEvent: IEvent, IStateEvent
    {
    }
    public class GoToGameboardFiveEvent: IEvent, IStateEvent
    {
    }
    public class GoToTutorialEvent : IEvent, IStateEvent
    {
    }
    public class GoToMultiplayerEvent : IEvent, IStateEvent
    {
    }

    //Main Menu Navigation

    public class GoToMainMenuEvent : IEvent, IStateEvent
    {
    }
    public class GoToIAPMenuEvent : IEvent, IStateEvent
    {
    }
    public class GoToMoreAppsEvent : IEvent, IStateEvent
    {
    }
    public class GoToSettingsMenuEvent : IEvent, IStateEvent
    {
    }
}
