/*
 * Once at or below heightThreshhold, moves the object straight toward y -50 at its enemyProjectile
 * speed. Above that height, this script does not move it.
 */
using UnityEngine;

public class orbFall : MonoBehaviour
{
    public float heightThreshhold;
 
    void FixedUpdate()
    {
        if (transform.position.y <= heightThreshhold)
        {
            transform.position = Vector3.MoveTowards(
                transform.position, 
                new Vector3(transform.position.x, -50f, 0f), 
                GetComponent<enemyProjectile>().speed * Time.deltaTime
            );
        }
    }
}
