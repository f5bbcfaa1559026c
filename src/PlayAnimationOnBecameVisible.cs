/*
 * Plays animName once each time the mesh renderer becomes visible; isPlaying rearms only after the
 * renderer has been invisible again. Unity counts any camera as seeing it, including the editor's
 * scene view.
 */
using UnityEngine;
using Utils;

public class PlayAnimationOnBecameVisible : MonoBehaviour
{
    [SerializeField]
    private MeshRenderer meshRenderer;

    [SerializeField]
    private AnimationController animController;

    [SerializeField]
    private string animName;

    private bool isPlaying;
    
    private void Update()
    {
        if (meshRenderer.isVisible && !isPlaying)
        {
            isPlaying = true;

                animController.Play(animName);
        }
        else if (!meshRenderer.isVisible && isPlaying)
        {
            isPlaying = false;
        }
    }
}
