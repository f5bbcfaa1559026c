/*
 * Each time the object is enabled, reports the gameboard as completed to GeneralGameboardFunctions
 * after delay seconds.
 */
using SimonSays;
using UnityEngine;

public class CompleteOnEnable : MonoBehaviour
{
    [SerializeField]
    private GeneralGameboardFunctions gameboardFunction;
    [SerializeField]
    private float delay;
    private void OnEnable()
    {
        this.Invoke("Complete", delay);
    }

    private void Complete()
    {
        gameboardFunction.CompletedGameboard();
    }
}
