/*
 * Fires the player's bomb weapon. Each frame Update checks the FireBomb button or the touch flag.
 * While canFire is true it runs Shoot or PullTriggerWithNoAmmo, depending on the bomb count held
 * by PlayerManager. Both paths clear canFire and schedule gunCooldown after the cooldown that
 * Start reads from the bomb's playerBomb component, which also supplies both sound IDs.
 */
using UnityEngine;

public class FireBomb : MonoBehaviour {
	
	public GameObject bomb;
	
	public bool firstSpawn;
	
	float cooldown;
	
	int fireSnd;
	int noAmmoSnd;
	
	WpnDataManager wpnDataManager;
	PlayerManager playerManager;
	MusicManager musicManager;
	
	public bool canFire = true;

	// Use this for initialization
	void Start () {
		canFire = true;
		
		wpnDataManager = FindObjectOfType<WpnDataManager>();
		playerManager = FindObjectOfType<PlayerManager>();
		musicManager = FindObjectOfType<MusicManager>();
		
		fireSnd = bomb.GetComponent<playerBomb>().getFireSnd();
		noAmmoSnd = bomb.GetComponent<playerBomb>().getNoAmmoSnd();
		cooldown = bomb.GetComponent<playerBomb>().getCooldown();
		
		// Only a first spawn resets the bomb stock; other spawns keep whatever count PlayerManager
		// already holds.
		if (firstSpawn) {
			getBombAmmo();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetButton("FireBomb") || TouchControl.triggerFireBomb == true) {
			if (canFire) {
				if (playerManager.playerBombs > 0) {
					Shoot();
				}
				else {
					PullTriggerWithNoAmmo();
				}
			}
		}
	}
	
	/// <summary>
	/// Ship types 1, 2 and 3 map to stats rows 3, 4 and 5, and column 1 of the upgrade table gives
	/// the ammo level. Any other type leaves maxBombs and playerBombs unchanged. Example: type 2
	/// with upgrade level 1 sets both to msleBombStats[4].ammo[1].
	/// </summary>
	void getBombAmmo () {
		
		switch (GetComponent<PlayerShip>().shipType) {
		case 1:
			int amtUpgLevel = wpnDataManager.msleBmbUpgrades[3,1];
			playerManager.maxBombs = wpnDataManager.msleBombStats[3].ammo[amtUpgLevel];
			playerManager.playerBombs = playerManager.maxBombs;
			break;
		case 2:
			amtUpgLevel = wpnDataManager.msleBmbUpgrades[4,1];
			playerManager.maxBombs = wpnDataManager.msleBombStats[4].ammo[amtUpgLevel];
			playerManager.playerBombs = playerManager.maxBombs;
			break;
		case 3:
			amtUpgLevel = wpnDataManager.msleBmbUpgrades[5,1];
			playerManager.maxBombs = wpnDataManager.msleBombStats[5].ammo[amtUpgLevel];
			playerManager.playerBombs = playerManager.maxBombs;
			break;
		}
	}
	
	public void GunfireFlashOn () {
	}
	
	public void GunfireFlashOff () {
	}
	
	void Shoot () {
			
			bomb.GetComponent<playerBomb>().deployBomb();
			musicManager.playSE("SFX", fireSnd);
			playerManager.updateBombs(-1);

			// Fire stays locked until gunCooldown runs, cooldown seconds later, so holding the
			// button fires once per cooldown.
			canFire = false;
			Invoke("gunCooldown", cooldown);
	}
	
	/// <summary>
	/// Locking fire here too means a held trigger with no bombs plays the no-ammo sound once per
	/// cooldown rather than every frame.
	/// </summary>
	void PullTriggerWithNoAmmo () {
		canFire = false;
		
		musicManager.playSE("SFX", noAmmoSnd);

		Invoke("gunCooldown", cooldown);
	}
	
	void fireAnimation () {
	}
	
	void gunCooldown () {
		canFire = true;
	}
}
