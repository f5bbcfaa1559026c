/*
 * While enabled, waits interval seconds, then calls Resources.UnloadUnusedAssets and waits frame
 * by frame for it to finish, logging each rise in progress, and repeats.
 */
using UnityEngine;
using System.Collections;

namespace Utils {

	public class BackgroundAssetUnloader : MonoBehaviour {

		[SerializeField]
		private float interval;

		protected void OnEnable() {
			Debug.Log ("[BackgroundAssetUnloader] Started");
			// Started by name so the matching StopCoroutine call with the same string in OnDisable
			// can stop it.
			this.StartCoroutine ("BackgroundCleanup");
		}

		protected void OnDisable() {
			this.StopCoroutine ("BackgroundCleanup");
			Debug.Log ("[BackgroundAssetUnloader] Stopped");
		}

		private IEnumerator BackgroundCleanup() {

			while (true) {

				// The wait comes first, so the first unload happens interval seconds after
				// enabling, not at once.
				yield return new WaitForSeconds (interval);

				Debug.Log ("[BackgroundAssetUnloader] Unloading unused assets...");

				AsyncOperation operation = Resources.UnloadUnusedAssets();
				float progress = operation.progress;
				while (!operation.isDone) {
				
					if (operation.progress > progress) {
						progress = operation.progress;
						Debug.Log ("[BackgroundAssetUnloader] Progress: " + progress);
					}

					yield return null;
				}

				Debug.Log ("[BackgroundAssetUnloader] Done");
			}
		}
	}
}
