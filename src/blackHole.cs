/*
 * Catches player projectiles: any collider tagged playerProjectile that enters its trigger is
 * stopped and listed, and each physics step pulls every listed projectile toward the hole at
 * suckSpeed units per second.
 */
using System.Collections.Generic;
using UnityEngine;

public class blackHole : MonoBehaviour {
    public float suckSpeed;
    public GameObject warning;

    private List<GameObject> trappedProjectiles = new List<GameObject>();

    void FixedUpdate() {
        if (trappedProjectiles != null) {
            foreach (GameObject p in trappedProjectiles)
            {
                // Destroyed projectiles stay in the list but compare equal to null, so they are
                // skipped.
                if (p != null) {
                    p.transform.position = Vector3.MoveTowards(p.transform.position, this.transform.position, suckSpeed * Time.deltaTime);
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collision) {
        if (collision.gameObject.tag == "playerProjectile") {
            // Zeroing the velocity stops physics from carrying the projectile away while
            // FixedUpdate moves it.
            if (collision.gameObject.GetComponent<Rigidbody2D>()) { collision.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero; }
            
            trappedProjectiles.Add(collision.gameObject);
        }
    }
}
