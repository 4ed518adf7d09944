/*
 * Enemy attack that fires a three-shot spread from its own position at random moments. The chance
 * on each physics step is Time.deltaTime multiplied by attackRate, so attackRate works out to
 * roughly the number of volleys per second.
 */
using UnityEngine;

public class atGuardBot : MonoBehaviour {
    public GameObject projectile;
    public float attackRate;

    void FixedUpdate() {
        // generate a random value for attacking
        float rdmValue = Time.deltaTime * attackRate;

        if(Random.value < rdmValue)
            triAttack();
    }

    void triAttack() {
         // instantiate a 3 way cone attack

        GameObject shot = Instantiate(projectile, new Vector3 (transform.position.x, transform.position.y), Quaternion.identity);
        GameObject shot2 = Instantiate(projectile, new Vector3 (transform.position.x, transform.position.y), Quaternion.identity);
        GameObject shot3 = Instantiate(projectile, new Vector3 (transform.position.x, transform.position.y), Quaternion.identity);


        // All three shots keep the prefab's downward speed. The outer two add a sideways speed of
        // 1 to the left or right, which forms the cone, and the middle one goes straight down.
        shot.GetComponent<Rigidbody2D>().velocity = new Vector3(-1, -projectile.GetComponent<enemyProjectile>().speed, 0);
        shot2.GetComponent<Rigidbody2D>().velocity = new Vector3(0, -projectile.GetComponent<enemyProjectile>().speed, 0);
        shot3.GetComponent<Rigidbody2D>().velocity = new Vector3(1, -projectile.GetComponent<enemyProjectile>().speed, 0);

    }
}
