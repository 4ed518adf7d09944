/*
 * Fires enemy shots straight down at random moments, about attackRate times per second.
 */
using UnityEngine;

public class atFighter : MonoBehaviour {
    public GameObject projectile;
    public float attackRate;

    void FixedUpdate() {
        // generate a random value for attacking
        float rdmValue = Time.deltaTime * attackRate;

        // For example, attackRate 0.5 with a 0.02 s step gives 0.01, a one-in-a-hundred chance on
        // each step.
        if(Random.value < rdmValue)
            basicAttack();
    }

    void basicAttack() {
        GameObject shot = Instantiate(projectile, new Vector3 (transform.position.x, transform.position.y), Quaternion.identity);      
        shot.GetComponent<Rigidbody2D>().velocity = new Vector3(0, -projectile.GetComponent<enemyProjectile>().speed, 0);
    }
}
