/*
 * Launches a bomb from padding below the bottom edge at the horizontal center, moving straight up
 * at speed, then removes this spawner in the same Start call.
 */
using UnityEngine;

public class bomb2Gen : MonoBehaviour {

	public GameObject bomb;
	
	public float speed;
	public float padding;
	
	GameObject newBomb;

	// Use this for initialization
	void Start () {
		generateAndMove();
		Destroy (gameObject);
	}
	
	void generateAndMove () {
		newBomb  = Instantiate (bomb, new Vector2 ((globalVars.Instance.minX + globalVars.Instance.maxX) / 2, globalVars.Instance.minY - padding), Quaternion.identity);
		newBomb.GetComponent<Rigidbody2D>().velocity = new Vector3 (0, speed, 0);
	}
}
