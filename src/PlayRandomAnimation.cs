/*
 * Play picks one entry from animations uniformly at random and plays its name on the controller.
 */
using UnityEngine;
using Utils;

public class PlayRandomAnimation : MonoBehaviour
{
    [SerializeField] private AnimationController animController;

    [SerializeField] private AnimationEntry[] animations;

    public void Play ()
    {
        animController.Play(animations[Random.Range(0, animations.Length)].name);   
    }
}
