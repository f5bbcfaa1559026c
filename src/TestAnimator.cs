/*
 * Mirrors one controller onto others: whenever animController begins an animation, every
 * controller in otherControllers is told to play the same animation name.
 */
using Utils;
using UnityEngine;

public class TestAnimator : MonoBehaviour {

	[SerializeField] private AnimationController animController;
    [SerializeField] private AnimationController[] otherControllers;

	void Start () {
		animController.OnAnimationBegin += PlayAnims;
	}

    private void PlayAnims()
    {
        for (int i = 0; i < otherControllers.Length; i++)
        {
            otherControllers[i].Play(animController.AnimationName);
        }
    }
}
