/*
 * Moves the parent's Rigidbody2D through the waypoints in order, moving on once this object's
 * position matches the current one. Finishing resets the index, re-enables the parent's
 * horizontalMove, hides an atBS01 parent's wind swoosh, zeroes parent rotation, turns Rotation off
 * and deactivates this object. OnEnable restarts from the first waypoint.
 */
using UnityEngine;

public class spcWaypointFollow : MonoBehaviour
{

    public Transform[] waypoints;

    public float speed;
    private bool canMove;
    private int cur;

    void Start()
    {
        canMove = true;
        transform.parent.GetComponent<Rotation>().enabled = true;
    }

    void FixedUpdate()
    {
        if (canMove)
        {
            if (cur < waypoints.Length)
            {

                if (transform.position != waypoints[cur].position)
                {

                    // speed is distance per physics step, unscaled by time: 0.2 at 50 steps a
                    // second covers 10 units a second.
                    Vector2 p = Vector2.MoveTowards(transform.position, waypoints[cur].position, speed);
                    transform.parent.GetComponent<Rigidbody2D>().MovePosition(p);

                }
                else cur++;
            }
            else
            {
                cur = 0;
                transform.parent.GetComponent<horizontalMove>().canMove = true;
                if (transform.parent.GetComponent<atBS01>())
                {
                    transform.parent.GetComponent<atBS01>().windSwooshGO.SetActive(false);
                }
                transform.parent.localRotation = Quaternion.Euler(0, 0, 0f);
                gameObject.SetActive(false);
                transform.parent.GetComponent<Rotation>().enabled = false;

            }
        }
    }

    void OnEnable()
    {
        cur = 0;
        canMove = true;
        transform.parent.GetComponent<Rotation>().enabled = true;
    }
}
