/*
 * Moves straight up at speed from Start and destroys each isDestructible object its trigger
 * touches, leaving all other objects alone.
 */
using UnityEngine;

public class cleaningWave : MonoBehaviour {

	public float speed;

	// Use this for initialization
	void Start () {
		GetComponent<Rigidbody2D>().velocity = new Vector3 (0, speed, 0);
	}
	
	void OnTriggerEnter2D (Collider2D collision) {
		if (collision.gameObject.GetComponent<isDestructible>()) {
			Destroy (collision.gameObject);
		}
	}
}
