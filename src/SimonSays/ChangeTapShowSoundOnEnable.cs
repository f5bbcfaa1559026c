using UnityEngine;

namespace SimonSays
{
    /// <summary>
    /// Sets an audio asset on the show and tap button, disables this asset when the class is disabled.
    /// </summary>
    public class ChangeTapShowSoundOnEnable : MonoBehaviour
    {
        [SerializeField]
        private PlaySoundOnShowButton playSoundOnShowButton;

        [SerializeField]
        private PlaySoundOnTapButton playSoundOnTapButton;

        [SerializeField]
        private Utils.AudioAsset asset;

        private Utils.AudioAsset oldAsset;

		[SerializeField]
		private bool ResetOnDisable = true;

        /// <summary>
        /// Sets the asset to both classes
        /// </summary>
        private void OnEnable()
        {
            oldAsset = playSoundOnShowButton.AudioAsset;

            playSoundOnShowButton.SetAudioAsset(asset);
            playSoundOnTapButton.SetAudioAsset(asset);
        }

        /// <summary>
        /// Resets the asset to the original asset on disable
        /// </summary>
        private void OnDisable()
		{
			if (ResetOnDisable)
			{
                playSoundOnShowButton.SetAudioAsset(oldAsset);
                playSoundOnTapButton.SetAudioAsset(oldAsset); 
			}
        }
    }
}
