/*
 * Weaves a projectile sideways between two x limits fixed at spawn, starting in a random direction
 * and reversing at each limit; y carries over each step.
 */
using UnityEngine;

public class uShot : MonoBehaviour {
    public float wideness;
    public float hSpeed;

    private bool moveRight;
    private float lLimit, rLimit;

	void Start () {
        // Limits center on the spawn x: wideness 4 at x 1 gives -1 and 3.
        lLimit = transform.position.x - (wideness / 2f);
        rLimit = transform.position.x + (wideness / 2f);
        if(Random.value <= 0.5f) moveRight = true;
        else moveRight = false;
	}
	
	void FixedUpdate () {
        if (moveRight)
        {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(rLimit, transform.position.y, 0), hSpeed * Time.deltaTime);
            if (transform.position.x >= rLimit)
            {
                moveRight = false;
            }
        }
        else {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(lLimit, transform.position.y, 0), hSpeed * Time.deltaTime);
            if (transform.position.x <= lLimit)
            {
                moveRight = true;
            }
        }
	}
}
