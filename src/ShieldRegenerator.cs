using UnityEngine;

/// <summary>
/// Restores shieldDelta shields every restoreTime seconds, once no shield loss has occurred for
/// noDmgTime seconds.
/// </summary>
public class ShieldRegenerator : MonoBehaviour {

	public GameObject shield;
	public bool upgraded;
	public int upgID;
	public int shieldDelta;
	public float restoreTime;
	public float noDmgTime;
	
	private PlayerManager playerManager;
	private WpnDataManager wpnDataManager;
	private int maxShields;
	private int shStamp;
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
		
		// State and maxShields are set after 0.5 seconds, once the ship's stats have been stored
		// in PlayerManager.
		Invoke ("initialize", 0.5f);
	}
	
	void initialize() {
		restoreCD = true;
		takeStamp = true;
		canRestore = false;
		checkForDmg = false;
		maxShields = playerManager.maxShields;
	}
	
	void FixedUpdate () {
		
		if (upgraded) {
			
			if (takeStamp){
				// Records shields now and checks after noDmgTime whether they have dropped.
				shStamp = playerManager.playerShields;
				
				// A new stamp restarts the wait: a check still pending from an earlier stamp is dropped.
				CancelInvoke ("checkDmg");
				Invoke ("checkDmg", noDmgTime);
				
				takeStamp = false;
			}
			
			// Any loss once restoring is allowed cancels regeneration and restarts the quiet-period
			// wait; checked before restoring, so a loss is never restored over.
			if (checkForDmg && playerManager.playerShields < shStamp) {
				canRestore = false;
				takeStamp = true;
			}
			
			// Empty shields are never regenerated; only a partially charged shield recovers.
			if (playerManager.playerShields < maxShields && playerManager.playerShields > 0 && canRestore && restoreCD) {
				
				restoreShields ();
				
			}
			
		}
		
	}
	
	void restoreShields() {
		
		checkForDmg = false;
		
		if (playerManager.playerShields >= maxShields) {
			playerManager.playerShields = maxShields;
		}
		else {
			playerManager.playerShields = Mathf.Min (playerManager.playerShields + shieldDelta, maxShields);

			GameObject temp = Instantiate (shield, new Vector2(transform.position.x+0.5f, transform.position.y+0.5f), Quaternion.identity);
			temp.transform.parent = transform;
		}
		
		// The restored value becomes the new baseline for loss checks.
		shStamp = playerManager.playerShields;
		
		Invoke ("resfreshRestoreCD", restoreTime);
		restoreCD = false;
		
		checkForDmg = true;
		
	}
	
	void resfreshRestoreCD() {
		restoreCD = true;
	}
	
	/// <summary>
	/// Runs noDmgTime after a stamp. Unchanged or higher shields enable restoring; lower shields
	/// restart the wait.
	/// </summary>
	void checkDmg() {
		
		if (playerManager.playerShields >= shStamp) {
			canRestore = true;
			checkForDmg = true;
		}
		else if (playerManager.playerShields < shStamp) {
			takeStamp = true;
		}
	}
	
	void refreshStamp() {
		takeStamp = true;
	}
	
}
