using UnityEngine;

/// <summary>
/// Restores healthDelta armour every restoreTime seconds, once no damage has been taken for
/// noDmgTime seconds.
/// </summary>
public class ArmorRegenerator : MonoBehaviour {

	public GameObject heart;
	public bool upgraded;
	public int upgID;
	public int healthDelta;
	public float restoreTime;
	public float noDmgTime;
	
	private PlayerManager playerManager;
	private WpnDataManager wpnDataManager;
	private int maxHealth;
	private int arStamp;
	private bool restoreCD;
	private bool takeStamp;
	private bool canRestore;
	private bool checkForDmg;
	
	// Use this for initialization
	void Start () {

		playerManager = FindObjectOfType<PlayerManager>();
		wpnDataManager = FindObjectOfType<WpnDataManager>();
		
		//See if the upgrade is bought
		upgraded = wpnDataManager.spcUpgrades[upgID];

		// State and maxHealth are set after 0.5 seconds, once the ship's stats have been stored in
		// PlayerManager.
		Invoke ("initialize", 0.5f);
	}

	void initialize() {
		restoreCD = true;
		takeStamp = true;
		canRestore = false;
		checkForDmg = false;
		maxHealth = playerManager.maxHealth;
	}
	
	void FixedUpdate () {
	
		if (upgraded) {

			// Records health now and checks after noDmgTime whether it has dropped.
			if (takeStamp){
				arStamp = playerManager.playerHealth;

				// A new stamp restarts the wait: a check still pending from an earlier stamp is dropped.
				CancelInvoke ("checkDmg");
				Invoke ("checkDmg", noDmgTime);

				takeStamp = false;
			}

			// Any hit once restoring is allowed cancels regeneration and restarts the quiet-period
			// wait; checked before restoring, so a hit is never restored over.
			if (checkForDmg && playerManager.playerHealth < arStamp) {
				canRestore = false;
				takeStamp = true;
			}

			// Dead ships and ships at full health are never healed.
			if (playerManager.playerHealth < maxHealth && playerManager.playerHealth > 0 && canRestore && restoreCD) {

				restoreHealth ();
				
			}

		}

	}

	void restoreHealth() {

		checkForDmg = false;

		if (playerManager.playerHealth >= maxHealth) {
			playerManager.playerHealth = maxHealth;
		}
		else {
			playerManager.playerHealth = Mathf.Min (playerManager.playerHealth + healthDelta, maxHealth);

			GameObject temp = Instantiate (heart, new Vector2(transform.position.x+0.5f, transform.position.y+0.5f), Quaternion.identity);
			temp.transform.parent = transform;
		}

		// The healed value becomes the new baseline for damage checks.
		arStamp = playerManager.playerHealth;

		Invoke ("resfreshRestoreCD", restoreTime);
		restoreCD = false;

		checkForDmg = true;

	}

	void resfreshRestoreCD() {
		restoreCD = true;
	}

	/// <summary>
	/// Runs noDmgTime after a stamp. Unchanged or higher health enables restoring; lower health
	/// restarts the wait.
	/// </summary>
	void checkDmg() {

		if (playerManager.playerHealth >= arStamp) {
			canRestore = true;
			checkForDmg = true;
		}
		else if (playerManager.playerHealth < arStamp) {
			takeStamp = true;
		}
	}

	void refreshStamp() {
		takeStamp = true;
	}

}
