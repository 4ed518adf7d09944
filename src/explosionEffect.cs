/*
 * Removes an explosion object, or its parent when there is one.
 */
using UnityEngine;

public class explosionEffect : MonoBehaviour
{
    public void removeExplosion()
    {
        Destroy(gameObject);
    }

    public void rmvExplParent()
    {
        // Destroying the parent also removes this child.
        if (transform.parent != null)
            Destroy(transform.parent.gameObject);
        else
            Destroy(gameObject);
    }
}
