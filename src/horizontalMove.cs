/*
 * Moves an enemy sideways within the play area, either bouncing between the edges or zig-zagging
 * to random points. Start picks the first direction by coin flip. Other scripts can pause the
 * movement by clearing canMove, as atBB01 does during its ram.
 */
using UnityEngine;

public class horizontalMove : MonoBehaviour
{
    public bool setNewTarget;
    public bool hasBasicMove;
    public float speed;
    public bool canMove;

    private float padding;
    private Vector2 target;
    bool moveRight;

    void Start()
    {
        canMove = true;
        setNewTarget = true;
        if (Random.value <= 0.5f) { moveRight = false; }
        else { moveRight = true; }
        padding = GetComponent<Renderer>().bounds.size.x / 2;
        
    }

    void FixedUpdate()
    {
        if (canMove)
        {
            if (hasBasicMove)
            {
                basicMove();
                // Basic movement returns early, so the zig-zag target is never used when
                // hasBasicMove is set.
                return;
            }
            if (setNewTarget)
            {
                calculateNexPnt();
            }
            else
            {
                zigZagMove();
            }
        }
    }

    void calculateNexPnt()
    {
        if (moveRight)
        {
            // The new point lies between the current x and the padded edge on the side being
            // faced; y stays the same.
            target = new Vector2(Random.Range(transform.position.x, globalVars.Instance.maxX - padding), transform.position.y);
        }
        else
        {
            target = new Vector2(Random.Range(globalVars.Instance.minX + padding, transform.position.x), transform.position.y);
        }
        setNewTarget = false;
    }

    void zigZagMove()
    {
        transform.position = Vector2.MoveTowards(transform.position, target, speed * Time.deltaTime);
        if (moveRight)
        {
            if (transform.position.x >= target.x)
            {
                // Reaching the point flips the direction and asks for a new point on the next
                // step, so each leg goes the other way.
                setNewTarget = true;
                moveRight = false;
            }
        }
        else
        {
            if (transform.position.x <= target.x)
            {
                setNewTarget = true;
                moveRight = true;
            }
        }
    }

    void basicMove()
    {
        if(moveRight) { transform.position += Vector3.right * speed * Time.deltaTime; }
        else { transform.position += Vector3.left * speed * Time.deltaTime; }

        // With minX 0 and padding 0.5, the object turns right once x drops below 0.5.
        if (transform.position.x < globalVars.Instance.minX + padding)
        {
            moveRight = true;
        }
        else if (transform.position.x > globalVars.Instance.maxX - padding)
        {
            moveRight = false;
        }
    }
}
