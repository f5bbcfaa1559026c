/*
 * While enabled, listens for the global StartGameEvent and on each one sets every listed object
 * active, or inactive when disable is ticked. OnDisable removes the listener, so a disabled
 * component ignores game starts.
 */
using UnityEngine;
using Utils;
using SimonSays;

public class EnableObjectsOnStartGame : MonoBehaviour
{
    [SerializeField]
    private GameObject[] objects;
    [SerializeField]
    bool disable;

    private void OnEnable()
    {
        GlobalEvents.AddListener<StartGameEvent>(OnStartGameEvent);
    }

    private void OnDisable()
    {
        GlobalEvents.RemoveListener<StartGameEvent>(OnStartGameEvent);
    }

    private void OnStartGameEvent(StartGameEvent evt)
    {
        foreach(GameObject obj in objects)
        {
            obj.SetActive(!disable);
        }
    }
}
