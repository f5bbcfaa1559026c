/*
 * Remembers in PlayerPrefs which boards were completed: a GameboardCompletionEvent marks the
 * current board (GameboardStatus.currentGameboard) completed.
 */
using UnityEngine;
using Utils;

public class GameboardStatusManager : MonoBehaviour
{
    private const string COMPLETED_KEY = "GameboardCompleted";

    /// <summary>
    /// Subscribing in OnEnable and unsubscribing in OnDisable means only an enabled manager records
    /// completions.
    /// </summary>
    private void OnEnable()
    {
        GlobalEvents.AddListener<GameboardCompletionEvent>(OnGameboardCompleted);
    }

    private void OnDisable()
    {
        GlobalEvents.RemoveListener<GameboardCompletionEvent>(OnGameboardCompleted);
    }

    public bool IsCompleted(int id)
    {
        // A key that was never set reads as 0, so a board that was never completed returns false.
        // For example, id 2 reads "GameboardCompleted2".
        return PlayerPrefs.GetInt(COMPLETED_KEY + id) == 1;
    }

    private void OnGameboardCompleted(GameboardCompletionEvent evt)
    {
        // The key comes from the board shown last, not from anything in the event.
        PlayerPrefs.SetInt(COMPLETED_KEY + GameboardStatus.currentGameboard, 1);
    }
}
