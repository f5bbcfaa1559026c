/*
 * When this component is enabled, schedules Enable after delay seconds. Enable sets every listed
 * behaviour, 2D collider and GameObject to enabledBool, in that order.
 */
using UnityEngine;
using Utils;

namespace Utils
{
    public class EnableOnEnable : MonoBehaviour
    {
        [SerializeField]
        private GameObject[] objectsToActivate;
        [SerializeField]
        private MonoBehaviour[] behavioursToActivate;
        [SerializeField]
        private Collider2D[] collidersToActivate;
        /// <summary>
        /// Defaults to true; clearing it makes the pass switch every target off instead.
        /// </summary>
        [SerializeField]
        private bool enabledBool = true;

        [SerializeField]
        private float delay;

        private void OnEnable()
        {
            // Each enable queues its own call, so toggling off and on within delay runs Enable
            // twice.
            Invoke("Enable", delay);
        }

        private void Enable()
        {
            if (behavioursToActivate.Length != 0)
            {
                foreach (MonoBehaviour behaviour in behavioursToActivate)
                {
                    behaviour.enabled = enabledBool;
                }
            }
            if (collidersToActivate.Length != 0)
            {
                foreach (Collider2D col in collidersToActivate)
                {
                    col.enabled = enabledBool;
                }
            }
            // GameObjects are set after the behaviours and colliders on them.
            if (objectsToActivate.Length != 0)
            {
                foreach (GameObject obj in objectsToActivate)
                {
                    obj.SetActive(enabledBool);
                }
            }
        }
    }
}
