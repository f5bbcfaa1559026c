/*
 * Marks a board with its ID; while it is shown it is the current board (GameboardStatus).
 */
using UnityEngine;

public class Gameboard : MonoBehaviour
{
    [SerializeField]
    private int id;

    public int ID
    {
        get { return id; }
    }

    private void OnEnable()
    {
        GameboardStatus.currentGameboard = id;
    }
}
