/*
 * Deals dps to an enHealth object it overlaps, at most once per dmgCooldown seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class damageZone : MonoBehaviour
{
    public float dps;
    public float dmgCooldown;
    private bool canDamage;

    // Start is called before the first frame update
    void Start()
    {
        canDamage = true;
    }

    /// <summary>
    /// canDamage is shared by every collider, so within one cooldown window only the first enemy
    /// reported takes damage.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<enHealth>() && canDamage)
        {
            collision.gameObject.GetComponent<enHealth>().getDamaged(dps);
            StartCoroutine(damageCooldown(dmgCooldown));
            canDamage = false;
        }

    }

    IEnumerator damageCooldown(float dmgCooldown)
    {
        yield return new WaitForSeconds(dmgCooldown);
        canDamage = true;
    } 
}
