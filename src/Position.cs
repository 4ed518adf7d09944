/*
 * Draws a 0.5-radius wire sphere at this point in the Scene view.
 */
using UnityEngine;

public class Position : MonoBehaviour
{
    void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(transform.position, 0.5f);
    }
}
