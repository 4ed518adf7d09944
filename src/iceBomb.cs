/*
 * Splits a falling bomb: on the first physics step at or below heightUmbral, it spawns two shards
 * flying diagonally down-left and down-right, each with both speed components equal to the shard's
 * enemyProjectile speed, then destroys itself.
 */
using UnityEngine;

public class iceBomb : MonoBehaviour {
	public GameObject shardL;
	public GameObject shardR;
	public float heightUmbral;

	private bool spawn;

	void Start () {
		spawn = false;
	}
	void FixedUpdate() {
		if(transform.position.y <= heightUmbral && !spawn) {
			// Destroy takes effect later, so this flag keeps a second step from spawning another
			// pair.
			spawn = true;

			GameObject bombL = Instantiate(shardL, transform.position, Quaternion.identity);
			bombL.GetComponent<Rigidbody2D>().velocity = new Vector2(-bombL.GetComponent<enemyProjectile>().speed, -bombL.GetComponent<enemyProjectile>().speed);

			GameObject bombR = Instantiate(shardR, transform.position, Quaternion.identity);
			bombR.GetComponent<Rigidbody2D>().velocity = new Vector2(bombR.GetComponent<enemyProjectile>().speed, -bombR.GetComponent<enemyProjectile>().speed);

			Destroy (this.gameObject);
		}
	}
}
