// Stand-in for spine-unity's SkeletonAnimation (namespace Spine.Unity), written for this project's
// scripts: a MonoBehaviour holding a Skeleton and an AnimationState, which it moves on each Update by
// Time.deltaTime. Both are serialized fields, so an instantiated copy gets its own
// slots, attachments and animations.
using UnityEngine;

namespace Spine.Unity
{
    [RequireComponent(typeof(MeshRenderer))]
    public class SkeletonAnimation : MonoBehaviour
    {
        [SerializeField] private Spine.Skeleton skeleton = new Spine.Skeleton();
        [SerializeField] private Spine.AnimationState state = new Spine.AnimationState();

        public Spine.Skeleton Skeleton
        {
            get { return skeleton; }
        }

        public Spine.AnimationState AnimationState
        {
            get { return state; }
        }

        private void Update()
        {
            state.Update(Time.deltaTime);
        }
    }
}
