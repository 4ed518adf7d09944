/*
 * Spawns deflectGO where a player projectile enters the trigger, at the projectile's x and the
 * fixed world height heightAdjust.
 */
using UnityEngine;

public class shieldReflect : MonoBehaviour {
    public GameObject deflectGO;
    public float heightAdjust;

    void OnTriggerEnter2D(Collider2D collision) {
        if (collision.gameObject.GetComponent<playerProjectile>()) {
            Instantiate(deflectGO, new Vector2(collision.transform.position.x, heightAdjust), Quaternion.identity);
        }
    }
}
