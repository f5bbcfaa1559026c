/*
 * Something that takes events and passes them on: the StateMachine or an object's LocalEvents.
 */
namespace Utils
{
    public interface IEventDispatcher
    {
        void Invoke<T>(T evt) where T : IEvent;
    }
}
