using UnityEngine;

public class CameraHop : MonoBehaviour {

      [SerializeField] private Camera cam;
      [SerializeField] private Transform hopTowards;
      [SerializeField] private float speed;
      [SerializeField] private float secondsToDamp;
      [SerializeField] private bool horizontal;

      private int direction;
      private Vector3 movement;

      //modulated speed which slows down as we reach our destination
      private float speedMultiplier = 1;

      //on hopping event sends the current velocity of our movement to anyone listening
      public delegate void onCameraHopping(Vector3 velocity);
      public event onCameraHopping OnCameraHopping;

      //fired when the hop has arrived at its target or was stopped
      public delegate void onCameraHopArrived();
      public event onCameraHopArrived OnCameraHopArrived;

      void OnEnable()
      {
            //assume our speed multipliers all return to 1
            speedMultiplier = 1;
            movement = Vector3.zero;
            if (horizontal)
            {
                  //check the axis with our speeds to create our direction
                  direction = 1;
                  if (cam.transform.position.x > hopTowards.position.x)
                  {
                        direction = -1;
                  }
                  movement.x = speed * direction;
            }
            else
            {
                  direction = 1;
                  if (cam.transform.position.y > hopTowards.position.y)
                  {
                        direction = -1;
                  }
                  movement.y = speed * direction;
            }
      }

      // Update is called once per frame
      void Update()
      {
            Vector3 frameVelocity = movement * speedMultiplier * Time.deltaTime;
            cam.transform.position += frameVelocity;

            if (OnCameraHopping != null)
            {
                  OnCameraHopping(frameVelocity);
            }

            float distanceToTarget = Vector3.Distance(cam.transform.position, hopTowards.position);
            if (distanceToTarget < ( speed * speedMultiplier * Time.deltaTime ) * ( Application.targetFrameRate * secondsToDamp ))
            {
                  speedMultiplier -= Time.deltaTime;
                  if (speedMultiplier <= 0)
                  {
                        if (OnCameraHopArrived != null)
                        {
                              OnCameraHopArrived();
                        }
                        enabled = false;
                        return;
                  }
            }
            if (distanceToTarget < 0.1f)
            {
                  //if we are close enough to the target we reached our destination
                  if (OnCameraHopArrived != null)
                  {
                        OnCameraHopArrived();
                  }
                  //disable the camera hop so we can re-hop next time
                  enabled = false;
                  return;
            }

            if (horizontal)
            {
                  //this is a shitfix for fast moving objects skipping our check for hop stopping
                  //check if our direction toward the target is correct, if it isn't done moving
                  if (direction == 1 && cam.transform.position.x > hopTowards.position.x ||
                  direction == -1 && cam.transform.position.x < hopTowards.position.x)
                  {
                        if (OnCameraHopArrived != null)
                        {
                              OnCameraHopArrived();
                        }
                        enabled = false;
                        return;
                  }

            }
            else
            {
                  if (direction == 1 && cam.transform.position.y > hopTowards.position.y ||
                  direction == -1 && cam.transform.position.y < hopTowards.position.y)
                  {
                        if (OnCameraHopArrived != null)
                        {
                              OnCameraHopArrived();
                        }
                        enabled = false;
                        return;
                  }
            }
            //mostly for mobile we want to stop the hop when players touch the gameboard
            if (Input.touches.Length > 0)
            {
                  if (Input.GetTouch(0).phase == TouchPhase.Began)
                  {
                        if (OnCameraHopArrived != null)
                        {
                              OnCameraHopArrived();
                        }
                        enabled = false;
                  }
            }
      }
}
