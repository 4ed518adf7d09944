/*
 * Flies a missile in a straight line to where the player was when tracking started, then straight
 * down toward y = -50. It does not follow the player after that. Its speed is read from its
 * enemyProjectile on every step.
 */
using UnityEngine;

public class hommingMsle : MonoBehaviour
{
    Vector3 target;
    bool targetReached;
    // Use this for initialization
    void Start()
    {
        startTrack();
    }

    void FixedUpdate()
    {
        if (!targetReached)
        {
            transform.position = Vector3.MoveTowards(transform.position,
                target, GetComponent<enemyProjectile>().speed * Time.deltaTime);
            // MoveTowards lands exactly on the target, so this equality check does become true.
            if (transform.position == target)
            {
                targetReached = true;
            }
        }
        else
        {
            transform.position = Vector3.MoveTowards(transform.position,
                new Vector3(transform.position.x, -50, 0), GetComponent<enemyProjectile>().speed * Time.deltaTime);
        }
    }

    void startTrack()
    {
        try
        {
            target = FindObjectOfType<PlayerShip>().gameObject.transform.position;
        }
        catch
        {
            // When no player is found, the missile heads for the world origin.
            target = Vector3.zero;
            Debug.LogWarning("Cannot find target");
        }
        targetReached = false;
    }

    /// <summary>
    /// Re-enabling the object picks a new target; on the first activation both OnEnable and Start
    /// call startTrack.
    /// </summary>
    void OnEnable()
    {
        startTrack();
    }
}
