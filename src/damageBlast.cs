/*
 * Holds a damage value and destroys itself on its first trigger contact.
 */
using UnityEngine;

public class damageBlast : MonoBehaviour
{
    public float damage;

    public float getDamage() { return this.damage; }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Destroy(gameObject);
    }
}
