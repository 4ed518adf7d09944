/*
 * Moves a projectile toward a snapshot of the player ship's position and retakes the snapshot
 * once, halfway down. After reaching the aimed point, the projectile falls straight toward y -50.
 */
using UnityEngine;

public class timedHomming : MonoBehaviour
{   
    public float chaseTime;
    private float yDistance;
    Vector3 target;
    bool targetReached, retrack1, retrack2;

    // Use this for initialization
    void Start()
    {
        lockTarget();
        targetReached = false;
        retrack1 = false;
    }
 
    void FixedUpdate()
    {
        if (!targetReached)
        {
            transform.position = Vector3.MoveTowards(
                transform.position, 
                target, 
                GetComponent<enemyProjectile>().speed * Time.deltaTime
            );
            // MoveTowards returns the target itself once it is within one step, so this test is
            // met on arrival.
            if (transform.position == target)
            {
                targetReached = true;
            }
            // yDistance is the starting vertical gap. From y 10 toward a player at y 0 it is 10,
            // so the single retarget happens at y 5 or below.
            if (transform.position.y - target.y <= yDistance/2 && !retrack1)
            {
                retrack1 = true;
                lockTarget();
            }
        }
        else
        {
            transform.position = Vector3.MoveTowards(
                transform.position, 
                new Vector3(transform.position.x, -50f, 0f), 
                GetComponent<enemyProjectile>().speed * Time.deltaTime
            );
        }
    }

    void lockTarget()
    {
        // If no PlayerShip exists, reading gameObject from null throws, and the projectile aims at
        // the world origin.
        try
        {
            target = FindObjectOfType<PlayerShip>().gameObject.transform.position;
            yDistance = transform.position.y - target.y;
        }
        catch
        {
            target = Vector2.zero;
            yDistance = 0;
            Debug.LogWarning("Cannot find target");
        }
    }
}
