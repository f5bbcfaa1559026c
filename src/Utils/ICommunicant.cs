/*
 * A component that sends events through the dispatcher handed to it; the StateMachine hands
 * itself to every communicant in a screen before it shows that screen.
 */
namespace Utils
{
    public interface ICommunicant
    {
        void RegisterEventDispatcher(IEventDispatcher eventDispatcher);
    }
}
