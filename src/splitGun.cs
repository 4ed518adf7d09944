/*
 * Splits a projectile into spread shots. FixedUpdate splits it once, when it first reaches
 * burstHeight. A trigger hit by anything but the player ship also splits it if it is at or below
 * topSplitHeight. split spawns four shots, and extraSplit adds four more when upgraded, each with
 * its own fixed velocity from the x/y pairs. This object is not destroyed here.
 */
using UnityEngine;

public class splitGun : MonoBehaviour {

	public GameObject projectile;
	
	public float x1, y1;
	public float x2, y2;
	public float x3, y3;
	public float x4, y4;
	public float x5, y5;
	public float x6, y6;
	public float x7, y7;
	public float x8, y8;
	
	public float padding;
	public float topSplitHeight;
	public float burstHeight;
	
	public bool upgraded;
	public int upgID;
	
	WpnDataManager wpnDataManager;
	
	GameObject newShot1;
	GameObject newShot2;
	GameObject newShot3;
	GameObject newShot4;
	GameObject newShot5;
	GameObject newShot6;
	GameObject newShot7;
	GameObject newShot8;

	bool isSplit;

	// Use this for initialization
	void Start () {
		wpnDataManager = FindObjectOfType<WpnDataManager>();
		
		upgraded = wpnDataManager.spcUpgrades[upgID];
	}
	
	void FixedUpdate () {
		// isSplit makes the height burst happen only once per projectile.
		if (transform.position.y >= burstHeight && isSplit == false) {
			isSplit = true;
			split();
			if (upgraded) {
				extraSplit();
			}
		}
	}
	
	void OnTriggerEnter2D (Collider2D collision) {
		PlayerShip ship = collision.GetComponent<PlayerShip>();
		
		// Touching the player's ship never splits the shot.
		if (ship != null) {
			return;
		}
		else {
			if (transform.position.y <= topSplitHeight) {
				split();
				if (upgraded) {
					extraSplit();
				}
			}
		}
	}
	
	void split () {
		// Shots start padding away on the left, top, right and bottom. Example: at (0, 5) with
		// padding 0.5, they appear at (-0.5, 5), (0, 5.5), (0.5, 5) and (0, 4.5).
		newShot1 = Instantiate (projectile, new Vector2 (transform.position.x - padding, transform.position.y), Quaternion.identity);
		newShot1.GetComponent<Rigidbody2D>().velocity = new Vector2 (x1, y1);
		newShot2 = Instantiate (projectile, new Vector2 (transform.position.x, transform.position.y + padding), Quaternion.identity);
		newShot2.GetComponent<Rigidbody2D>().velocity = new Vector2 (x2, y2);
		newShot3 = Instantiate (projectile, new Vector2 (transform.position.x + padding, transform.position.y), Quaternion.identity);
		newShot3.GetComponent<Rigidbody2D>().velocity = new Vector2 (x3, y3);
		newShot4 = Instantiate (projectile, new Vector2 (transform.position.x, transform.position.y - padding), Quaternion.identity);
		newShot4.GetComponent<Rigidbody2D>().velocity = new Vector2 (x4, y4);
	}
	
	void extraSplit () {
		// Offsetting both axes by padding puts these on the four diagonals, for example (-0.5,
		// 5.5) for shot 5 in the example above.
		newShot5 = Instantiate (projectile, new Vector2 (transform.position.x - padding, transform.position.y + padding), Quaternion.identity);
		newShot5.GetComponent<Rigidbody2D>().velocity = new Vector2 (x5, y5);
		newShot6 = Instantiate (projectile, new Vector2 (transform.position.x + padding, transform.position.y + padding), Quaternion.identity);
		newShot6.GetComponent<Rigidbody2D>().velocity = new Vector2 (x6, y6);
		newShot7 = Instantiate (projectile, new Vector2 (transform.position.x + padding, transform.position.y - padding), Quaternion.identity);
		newShot7.GetComponent<Rigidbody2D>().velocity = new Vector2 (x7, y7);
		newShot8 = Instantiate (projectile, new Vector2 (transform.position.x - padding, transform.position.y - padding), Quaternion.identity);
		newShot8.GetComponent<Rigidbody2D>().velocity = new Vector2 (x8, y8);
	}
}
