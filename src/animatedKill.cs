/*
 * Destroys its own GameObject whenever something calls killMe.
 */
using UnityEngine;

public class animatedKill : MonoBehaviour
{
    public void killMe()
    {
        Destroy(gameObject);
    }
}
