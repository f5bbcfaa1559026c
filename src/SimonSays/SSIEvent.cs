/*
 * Marker of the Simon Says game's events.
 */
using Utils;

namespace SimonSays
{
    public interface SSIEvent : IEvent
    {
    }
}
