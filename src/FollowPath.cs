/*
 * Moves this object through the path waypoints in order once triggered, advancing when it is
 * within 1 unit of the current point. With loop set it starts by itself in Awake and wraps back to
 * the first point.
 */
using SimonSays;
using UnityEngine;
using Utils;


public class FollowPath : MonoBehaviour
{
    [SerializeField]
    private Transform[] path;
    [SerializeField]
    private bool        loop;
    [SerializeField]
    private float       speed;

    private bool        triggered = false;

    private int         counter = 0;

    private void Awake()
    {
        if(loop)
            triggered = true;
    }

    /// <summary>
    /// Restarts from the first waypoint even if a run is in progress.
    /// </summary>
    public void Trigger()
    {
        counter = 0;
        triggered = true;
    }

    void Update()
    {
        if(counter < path.Length && triggered)
        {
            // speed is a distance per frame, as it is not scaled by deltaTime.
            transform.position = Vector3.MoveTowards(transform.position, path[counter].position, speed);
            if(Vector3.Distance(transform.position, path[counter].position) < 1f)
            {
                counter ++;
                if(loop && counter == path.Length)
                {
                    counter = 0;
                }
                else if(counter == path.Length)
                {
                    triggered = false;
                }
            }
        }
    }
}
