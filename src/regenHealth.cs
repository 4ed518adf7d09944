/*
 * Each player projectile entering the trigger adds twice its damage to the enHealth on this object
 * or a parent, so 5 damage adds 10. A heart is spawned at sorting order 1.
 */
using UnityEngine;

public class regenHealth : MonoBehaviour
{
    public GameObject heart;
    private float healFactor;
    private GameObject newHeart;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        playerProjectile projectile = collision.GetComponent<playerProjectile>();

        if (projectile)
        {
            healFactor = projectile.damage;
            GetComponentInParent<enHealth>().health += healFactor * 2;
            newHeart = Instantiate(heart, collision.transform.position, Quaternion.identity);
            newHeart.GetComponent<Renderer>().sortingOrder = 1;
        }
    }
}
