/*
 * A swipe made of several area swipes: it is valid while every listed AreaSwipe is.
 */
using UnityEngine;

namespace Utils
{
    public class MultiConditionalSwipe : MonoBehaviour
    {
        [SerializeField]
        private AreaSwipe[] swipes;

        public bool IsValid
        {
            get
            {
                for (int i = 0; i < swipes.Length; i++)
                {
                    if (!swipes[i].IsValid)
                    {
                        return false;
                    }
                }

                return true;
            }
        }
    }
}
