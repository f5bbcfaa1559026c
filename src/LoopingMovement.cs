/*
 * Scrolls the object right along local x at speed units per second and snaps it back to minX once
 * x reaches maxX.
 */
using UnityEngine;

public class LoopingMovement : MonoBehaviour {

      [SerializeField] private float maxX;
      [SerializeField] private float minX;
      [SerializeField] private float speed;

      void Update()
      {
            // The object does not move on the snap frame, and it can pass maxX by up to one
            // frame's step before snapping.
            if (transform.localPosition.x >= maxX)
            {
                  Vector3 unscaledPosition = transform.localPosition;
                  unscaledPosition.x = minX;
                  transform.localPosition = unscaledPosition;
            }
            else
            {
                  Vector3 movement = Vector3.right * speed * Time.deltaTime;
                  transform.localPosition += movement;
            }
      }
}
