/*
 * Sets the shield sprite's alpha from the fraction of shields left each physics step, and spawns a
 * hit effect where a non-player object touches it while shields remain.
 */
using UnityEngine;

public class playerShield : MonoBehaviour {

	public GameObject shieldDmgObj;

	private PlayerManager playerManager;

	private float alpha;
	/// <summary>
	/// Stored as float so the ratio below is not integer division.
	/// </summary>
	private float maxShields;

	// Use this for initialization
	void Start () {

		playerManager = FindObjectOfType<PlayerManager>();

		maxShields = playerManager.maxShields;

	}
	
	void FixedUpdate () {

		if (playerManager.playerShields <= 0) {
			alpha = 0;
		}
		else if (playerManager.playerShields >= maxShields) {
			alpha = 1;
		}
		else {
			// 30 shields out of 60 gives alpha 0.5.
			alpha = playerManager.playerShields/maxShields;
		}
		
		GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, alpha);

	}

	//Si recibe impacto
	void OnTriggerEnter2D(Collider2D collision) {

		// Hits from objects tagged playerProjectile, or once shields are gone, show no effect.
		if (collision.gameObject.tag != "playerProjectile" && playerManager.playerShields > 0) {
			GameObject temp = Instantiate (shieldDmgObj, collision.transform.position, Quaternion.identity);
			temp.GetComponent<Renderer>().sortingOrder = 1;
		}
	}
}
