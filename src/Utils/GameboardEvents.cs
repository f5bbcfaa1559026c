/*
 * Events raised when a board is completed: the back button's and the background music's orders
 * (each carrying its key, e.g. "Disable", "Muzzle", "Reset") and the completion itself.
 */
namespace Utils
{
    public class BackButtonCompletionEvent : IEvent
    {
        public string Key { get; private set; }

        public BackButtonCompletionEvent(string key)
        {
            Key = key;
        }
    }

    public class MuzzleBackgroundMusicEvent : IEvent
    {
        public string Key { get; private set; }

        public MuzzleBackgroundMusicEvent(string key)
        {
            Key = key;
        }
    }

    public class GameboardCompletionEvent : IEvent
    {
    }
}
