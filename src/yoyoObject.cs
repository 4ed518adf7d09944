/*
 * Sends a projectile to where the player ship was at Start, then lets it drop straight down until
 * it reaches returnThreshhold. After that it flies back toward the object named by anchor,
 * following that object each step. A sound plays once on the way back at height returnSndPnt, and
 * the projectile destroys itself on reaching the anchor's height. A missing player or anchor makes
 * the matching point the world origin.
 */
using UnityEngine;

public class yoyoObject : MonoBehaviour
{
    public float returnThreshhold, returnSndPnt;
    public string anchor;
    public int returnSnd;
    Vector3 target, origin;
    bool targetReached, returnToOrigin, returnPlayed;
    MusicManager musicManager;

    // Use this for initialization
    void Start()
    {
        musicManager = FindObjectOfType<MusicManager>();
        
        try
        {
            target = FindObjectOfType<PlayerShip>().gameObject.transform.position;
        }
        catch
        {
            target = Vector2.zero;
            Debug.LogWarning("Cannot find target");
        }

        try
        {
            // GameObject.Find returns null when no object has the name in anchor, so this line
            // throws and the origin falls back to zero.
            origin = GameObject.Find(anchor).gameObject.transform.position;
        }
        catch
        {
            origin = Vector2.zero;
            Debug.LogWarning("Cannot find origin");
        }
        targetReached = false;
        returnToOrigin = false;
    }

 
    void FixedUpdate()
    {
        if (!returnToOrigin)
        {
            if (!targetReached)
            {
                transform.position = Vector3.MoveTowards(
                    transform.position, 
                    target, 
                    GetComponent<enemyProjectile>().speed * Time.deltaTime
                );
                if (transform.position == target)
                {
                    targetReached = true;
                }
            }
            else
            {
                transform.position = Vector3.MoveTowards(
                    transform.position, 
                    new Vector3(transform.position.x, -50f, 0f), 
                    GetComponent<enemyProjectile>().speed * Time.deltaTime
                );

                if (transform.position.y <= returnThreshhold)
                {
                    returnToOrigin = true;
                }
            }
        }
        else
        {
            // The anchor is looked up on every return step, so the projectile homes on where the
            // anchor is now.
            trackOrigin();

            transform.position = Vector3.MoveTowards(
                transform.position, 
                origin, 
                GetComponent<enemyProjectile>().speed * Time.deltaTime
            );

            // returnPlayed limits the sound to one play while the projectile stays above
            // returnSndPnt.
            if (transform.position.y >= returnSndPnt && !returnPlayed)
            {
                returnPlayed = true;
                musicManager.playSE("SFX", returnSnd);
            }
            // Destruction depends only on height: the projectile is removed once its y reaches the
            // anchor's y, wherever it is horizontally.
            if (transform.position.y >= origin.y)
            {
                Destroy(gameObject);
            }
        }
    }

    void trackOrigin()
    {
        try
        {
            origin = GameObject.Find(anchor).gameObject.transform.position;
        }
        catch
        {
            origin = Vector2.zero;
            Debug.LogWarning("Cannot find origin");
        }
    }
}
