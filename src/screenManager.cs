/*
 * Slides this object towards one of three targets at moveSpeed units per second after
 * centerScreen1, 2 or 3 is called, keeping screenShield active while it moves. FixedUpdate serves
 * the flags in order, so if several are set the lower-numbered target is reached first and the
 * next one follows.
 */
using UnityEngine;

public class screenManager : MonoBehaviour {
    public GameObject screenShield;
    public Vector3[] targets;
    public float moveSpeed;

    private bool center1;
    private bool center2;
    private bool center3;

    // Use this for initialization
    void Start()
    {
        center1 = false;
        center2 = false;
        center3 = false;
        screenShield.SetActive(false);
    }

    private void FixedUpdate()
    {
        if (center1)
        {
            // Time.deltaTime read inside FixedUpdate gives the fixed step, so with moveSpeed 5 and
            // a 0.02 step the object moves 0.1 units per step.
            transform.position = Vector3.MoveTowards(transform.position, targets[0],
            moveSpeed * Time.deltaTime);

            // MoveTowards lands exactly on the target in its last step, so this equality is what
            // ends the move.
            if (transform.position == targets[0])
            {
                screenShield.SetActive(false);
                center1 = false;
            }
        }
        else if (center2)
        {
            transform.position = Vector3.MoveTowards(transform.position, targets[1],
            moveSpeed * Time.deltaTime);

            if (transform.position == targets[1])
            {
                screenShield.SetActive(false);
                center2 = false;
            }
        }
        else if (center3)
        {
            transform.position = Vector3.MoveTowards(transform.position, targets[2],
            moveSpeed * Time.deltaTime);

            if (transform.position == targets[2])
            {
                screenShield.SetActive(false);
                center3 = false;
            }
        }
    }

    public void centerScreen1()
    {
        center1 = true;
        screenShield.SetActive(true);
    }

    public void centerScreen2()
    {
        center2 = true;
        screenShield.SetActive(true);
    }

    public void centerScreen3()
    {
        center3 = true;
        screenShield.SetActive(true);
    }
}
