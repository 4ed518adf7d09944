/*
 * Raises horizontalMove speed by half once partner is destroyed, so a speed of 4 becomes 6.
 */
using UnityEngine;

public class enrage : MonoBehaviour
{
    public GameObject partner;
    bool changeSpeed;

    void Start()
    {
        changeSpeed = false;
    }

    void FixedUpdate()
    {
        // changeSpeed makes the boost happen only once.
        if (partner == null && !changeSpeed)
        {
            changeSpeed = true;
            GetComponent<horizontalMove>().speed *= 1.5f;
        }
    }
}
