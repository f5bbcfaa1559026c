/*
 * The ID of the board shown last; the boards' PlayerPrefs keys end with it.
 */
public static class GameboardStatus
{
    public static int currentGameboard;
}
