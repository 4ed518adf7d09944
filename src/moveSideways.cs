/*
 * Turns a falling projectile sideways: once it is at or below heightUmbral, each physics step sets
 * its velocity to purely horizontal at its enemyProjectile speed and also steps its transform
 * toward x = -50 or 50 by that speed.
 */
using UnityEngine;

public class moveSideways : MonoBehaviour {
	public float heightUmbral;
	public bool moveLeft;
	
	void FixedUpdate() {
		// There is no latch, so the turn holds only while y stays at or below the threshold, which
		// zero vertical velocity keeps true.
		if(transform.position.y <= heightUmbral) {
			if(moveLeft) {
				GetComponent<Rigidbody2D>().velocity = new Vector2(-GetComponent<enemyProjectile>().speed, 0f);
				transform.position = Vector3.MoveTowards(transform.position, new Vector2(-50f, transform.position.y), GetComponent<enemyProjectile>().speed * Time.deltaTime);
			}
			else {
				GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<enemyProjectile>().speed, 0f);
				transform.position = Vector3.MoveTowards(transform.position, new Vector2(50f, transform.position.y), GetComponent<enemyProjectile>().speed * Time.deltaTime);
			}
		}
	}
}
