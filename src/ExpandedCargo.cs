/*
 * Reads the special-upgrade flag at upgID on start; grantExtraAmmo is called from outside and,
 * when owned, spawns an indicator and raises both ammo caps by a tenth.
 */
using UnityEngine;

public class ExpandedCargo : MonoBehaviour {

	public GameObject ammoGO;
	public bool upgraded; //see if the upgrade is bought
	public int upgID;
	
	private WpnDataManager wpnDataManager;
	private PlayerManager playerManager;

	// Use this for initialization
	void Start () {

		wpnDataManager = FindObjectOfType<WpnDataManager>();
		playerManager = FindObjectOfType<PlayerManager>();

		upgraded = wpnDataManager.spcUpgrades[upgID];

	}

	public void grantExtraAmmo () {

		// Each call compounds, since the next tenth is taken from the already raised maximum.
		if (upgraded) {

			GameObject temp = Instantiate (ammoGO, new Vector2(transform.position.x+0.5f, transform.position.y+0.5f), Quaternion.identity);
			temp.transform.parent = transform;

			//Prim
			playerManager.maxAmmo += (int)(playerManager.maxAmmo*0.1f);
			// The cap rose by a truncated tenth, for example 55 + 5 = 60, and below 10 it gains
			// nothing; current ammo refills to it.
			playerManager.playerAmmo = playerManager.maxAmmo;
			
			//Sec
			playerManager.maxSAmmo += (int)(playerManager.maxSAmmo*0.1f);
			// Secondary ammo gets the same truncated tenth and refill.
			playerManager.playerSecAmmo = playerManager.maxSAmmo;

		}

	}

}
