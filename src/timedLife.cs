/*
 * Destroys this object lifeTime seconds after it starts.
 */
using UnityEngine;


public class timedLife : MonoBehaviour
{
    public float lifeTime;
    // Use this for initialization
    void Start()
    {
        Invoke("killGameobject", lifeTime);
    }

    void killGameobject()
    {
        Destroy(gameObject);
    }
}
