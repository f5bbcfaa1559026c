/*
 * Raised when a node is instantiated; DestroyOnNodeInstantiated removes its object on it.
 */
namespace SimonSays
{
    public class OnNodeInstantiated : SSIEvent
    {
    }
}
