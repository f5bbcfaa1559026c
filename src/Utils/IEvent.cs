/*
 * Marker of the messages sent through GlobalEvents, LocalEvents and the event dispatchers.
 */
namespace Utils
{
    public interface IEvent
    {
    }
}
