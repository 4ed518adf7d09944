/*
 * Moves a Rigidbody2D through its waypoints in order and wraps back to the first after the last,
 * or optionally destroys the object once it reaches the final point.
 */
using UnityEngine;

public class WaypointFollower : MonoBehaviour {

    public Transform[] waypoints;
    public float speed = 2.0f;
    public bool destroyAtLastWaypoint;

    private int cur = 0;

    void FixedUpdate() {
        // if desired, destroy enemy ship upon finishing path
        if(destroyAtLastWaypoint && cur == (waypoints.Length - 1) && transform.position == waypoints[cur].position) {
            Destroy(this.gameObject);
        }
        if(transform.position != waypoints[cur].position) {
            // speed is a distance per physics step, not per second. The waypoint index advances
            // only on an exact position match, which MoveTowards gives once the target is within
            // one step.
            Vector2 pos = Vector2.MoveTowards(transform.position, waypoints[cur].position, speed);
            GetComponent<Rigidbody2D>().MovePosition(pos);
        }
        else cur = (cur + 1) % waypoints.Length;
    }
}
