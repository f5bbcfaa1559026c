/*
 * Sets the orthographic size once from the aspect: 0.5625 gives 6 − 0.0125 × 7.6 ≈ 5.905, and
 * wider screens get smaller sizes.
 */
using UnityEngine;

public class CameraScaler : MonoBehaviour {

      [SerializeField] private Camera cam;

      // Use this for initialization
      void Start()
      {
            float camAspect = cam.aspect;
            camAspect -= 0.55f;
            cam.orthographicSize = 6f - camAspect * 7.6f;
      }
}
