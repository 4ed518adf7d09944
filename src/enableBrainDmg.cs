/*
 * Turns on the CircleCollider2D once both mask objects are destroyed, checking every physics step.
 */
using UnityEngine;

public class enableBrainDmg : MonoBehaviour
{
    public GameObject mask1, mask2;

    void FixedUpdate()
    {
        if (mask1 == null && mask2 == null)
        {
            GetComponent<CircleCollider2D>().enabled = true;
        }
    }
}
