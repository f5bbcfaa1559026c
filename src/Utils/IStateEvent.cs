/*
 * Marker of the events that move the StateMachine to another screen (StateEvents); a
 * MainMenuButton names one of them.
 */
namespace Utils
{
    public interface IStateEvent
    {
    }
}
