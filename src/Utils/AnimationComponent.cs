/*
 * Base of the behaviours that sit on an AnimationEntry. The AnimationController calls OnStart when
 * it starts the entry's animation and OnStop when that animation completes, with itself and its
 * LocalEvents (null when it has none).
 */
using UnityEngine;

namespace Utils
{
    public abstract class AnimationComponent : MonoBehaviour
    {
        public virtual void OnStart(AnimationController animationController, IEventDispatcher eventDispatcher)
        {
        }

        public virtual void OnStop(AnimationController animationController, IEventDispatcher eventDispatcher)
        {
        }
    }
}
