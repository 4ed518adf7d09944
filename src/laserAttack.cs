/*
 * Asks a parent atBA01 to fire its laser, when this object has one.
 */
using UnityEngine;

public class laserAttack : MonoBehaviour
{
    public void callLaser()
    {
        if (transform.parent != null)
        {
            if (GetComponentInParent<atBA01>())
            {
                GetComponentInParent<atBA01>().fireLaser();
            }
        }
    }
}
