/*
 * Plays a configured animation on the assigned AnimationController each time a
 * SimonSays.StartGameEvent is raised, listening only while the component is enabled.
 */
using UnityEngine;
using Utils;

public class PlayAnimationOnStartGame : MonoBehaviour
{
    [SerializeField] private AnimationController animationController;

    [SerializeField] private string animationName;

    private void OnEnable()
    {
        GlobalEvents.AddListener<SimonSays.StartGameEvent>(OnStartGameHandler);
    }

    private void OnDisable() {
        GlobalEvents.RemoveListener<SimonSays.StartGameEvent>(OnStartGameHandler);
    }

    private void OnStartGameHandler (SimonSays.StartGameEvent evt) {
        animationController.Play(animationName);
    }
}
