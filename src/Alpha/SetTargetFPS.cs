/*
 * Sets Application.targetFrameRate to the serialized value in Awake.
 */
using UnityEngine;

namespace Alpha {
	public class SetTargetFPS : MonoBehaviour {

		[SerializeField]
		private int targetFrameRate;

		protected void Awake() {
			Application.targetFrameRate = targetFrameRate;
		}
	}
}
