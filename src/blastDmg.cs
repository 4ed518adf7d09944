/*
 * Deals crash damage to a player ship that enters this trigger, then destroys the parent object
 * one second later.
 */
using UnityEngine;

public class blastDmg : MonoBehaviour
{

    public int dmg;
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<PlayerShip>() && collision.gameObject.GetComponent<playerHealth>())
        {
            collision.gameObject.GetComponent<playerHealth>().takeCrashDmg(dmg);
            Invoke("killParent", 1);
        }
    }

    private void killParent()
    {
        Destroy(transform.parent.gameObject);
    }
}
