/*
 * Whenever this object is enabled, asks the shared AudioManager to stop the sound identified by
 * the disableThis string.
 */
using UnityEngine;

namespace Utils
{
    public class StopSound : MonoBehaviour
    {
        [SerializeField]
        private string disableThis;

		private AudioManager audioManager;

        private void Awake()
        {
            // Awake runs before the first OnEnable, so audioManager is set before it is used.
            audioManager = Dependencies.Get<AudioManager>(); 
        }

		private void OnEnable()
		{
			audioManager.Stop(disableThis);
		}
    }
}
