/*
 * Sets the Animator's "upgrade" flag, or destroys the parent object together with this child.
 */
using UnityEngine;

public class cloudEffect : MonoBehaviour
{
    public void extendedCloud()
    {
        transform.GetComponent<Animator>().SetBool("upgrade", true);
    }

    public void removeCloud()
    {
        Destroy(transform.parent.gameObject);
    }
}
