/*
 * Makes the second bomb type damage enemies it touches, using the damage for stats row 4 at the
 * level in upgrade column 0. Start also enables the missiles child when the special upgrade is
 * owned.
 */
using UnityEngine;

public class bomb02 : MonoBehaviour {

	public GameObject missiles;
	
	public float damage;
	
	public bool upgraded;
	public int upgID;
	
	WpnDataManager wpnDataManager;
	
	// Use this for initialization
	void Start () {
		wpnDataManager = FindObjectOfType<WpnDataManager>();
		
		upgraded = wpnDataManager.spcUpgrades[upgID];
		if (upgraded) {
			missiles.SetActive(true);
		}
		
		getDamage();
	}
	
	void getDamage () {
		int upgLevel = wpnDataManager.msleBmbUpgrades[4,0];
		
		damage = wpnDataManager.msleBombStats[4].damage[upgLevel];
	}
	
	/// <summary>
	/// Enemies without enHealth are ignored, and hitting an enemy doesn't destroy the bomb; only
	/// touching a Shredder does.
	/// </summary>
	void OnTriggerEnter2D (Collider2D collision) {
			if (collision.gameObject.GetComponent<Enemy>()) {
				if (collision.gameObject.GetComponent<enHealth>()) {
					collision.gameObject.GetComponent<enHealth>().getDamaged(damage);
				}
            }
            else if (collision.gameObject.GetComponent<isDestructible>()) {
				Destroy (collision.gameObject);
			}
			else if (collision.gameObject.GetComponent<Shredder>()) {
				Destroy (gameObject);
			}
	}
}
