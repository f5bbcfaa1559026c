/*
 * Switch for the game's debug logs; off unless turned on.
 */
namespace Utils
{
    public static class DebugUtil
    {
        public static bool ShowDebugs;
    }
}
