/*
 * Acts only when the special upgrade is owned; without it, Start does nothing more. It keeps a
 * single machineGun component in the scene and checks whether the primary or secondary gun fires a
 * machineGun projectile. It then adds one round back to each matching ammo count that is above
 * zero.
 */
using UnityEngine;

public class machineGun : MonoBehaviour {

	public bool upgraded;
	public int upgID;
	
	Fire1 fire1;
	Fire2 fire2;
	
	bool gunOnPrimary, gunOnSecondary;
	
	WpnDataManager wpnDataManager;
	PlayerManager playerManager;

	// Use this for initialization
	void Start () {
		wpnDataManager = FindObjectOfType<WpnDataManager>();
		
		upgraded = wpnDataManager.spcUpgrades[upgID];
		
		if (upgraded) {
			eliminateDuplicates();
			fire1 = FindObjectOfType<Fire1>();
			fire2 = FindObjectOfType<Fire2>();
			playerManager = FindObjectOfType<PlayerManager>();
			
			gunOnPrimary = false;
			gunOnSecondary = false;

			detectGunMountPoint();
			refundAmmo();
		}
	}

	void eliminateDuplicates () {
		machineGun[] mtgArray = FindObjectsOfType<machineGun>();
		
		// Destroys every entry except the last one in the array, so one instance survives.
		for (int i = 0; i < (mtgArray.Length - 1); i++) {
			Destroy (mtgArray[i]);
		}
	}
	
	void detectGunMountPoint () {
		if (fire1.projectile.GetComponent<machineGun>()) {
			gunOnPrimary = true;
		}
		if (fire2.projectile.GetComponent<machineGun>()) {
			gunOnSecondary = true;
		}
	}
	
	void refundAmmo () {
		if (gunOnPrimary && playerManager.playerAmmo > 0) {
			playerManager.playerAmmo ++;
		}
		if (gunOnSecondary && playerManager.playerSecAmmo > 0) {
			playerManager.playerSecAmmo ++;
		}
	}
}
