/*
 * Shows the upgrade visual when owned. On upgraded hits against enemies, it adds shields to the
 * player while they are below the maximum.
 */
using UnityEngine;

public class lightBeam : MonoBehaviour {

	public GameObject upgVisual;
	
	public bool upgraded;
	public int upgID;
	
	WpnDataManager wpnDataManager;
	PlayerManager playerManager;

	// Use this for initialization
	void Start () {
		playerManager = FindObjectOfType<PlayerManager>();
		wpnDataManager = FindObjectOfType<WpnDataManager>();
		
		upgraded = wpnDataManager.spcUpgrades[upgID];
		if (upgraded) {
			upgVisual.SetActive(true);
		}
	}
	
	void OnTriggerEnter2D (Collider2D collision) {
		if (collision.gameObject.GetComponent<Enemy>() && upgraded && playerManager.playerShields < playerManager.maxShields) {
			// Adds 0.5% of the damage, truncated: damage 300 gives 1, and anything under 200 gives
			// 0.
			playerManager.playerShields += (int)(GetComponent<playerProjectile>().damage * 0.005);
		}
	}
}
