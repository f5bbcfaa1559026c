/*
 * One animation a character can play, as a child object of its AnimationController. The object's
 * name is the key that Play takes; animation is the name of the skeleton animation it plays. The
 * AnimationComponents on the same object hear when it starts and completes.
 */
using UnityEngine;

namespace Utils
{
    public class AnimationEntry : MonoBehaviour
    {
        [SerializeField]
        private string animation;

        public string Key
        {
            get
            {
                return gameObject.name;
            }
        }

        public string Animation
        {
            get
            {
                return animation;
            }
        }
    }
}
