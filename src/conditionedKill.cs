/*
 * Destroys this object on the first physics step after dependantGO is gone.
 */
using UnityEngine;

public class conditionedKill : MonoBehaviour
{
    public GameObject dependantGO;
    void FixedUpdate()
    {
        if (dependantGO == null)
        {
            Destroy(gameObject);
        }
    }
}
