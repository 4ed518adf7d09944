/*
 * Runs a boss that rolls for its next attack the same way: each passing check overwrites the
 * attack flags and reschedules beginNextRdmRound, so the last hit wins. Claws are spawned in Awake
 * and set moving along their waypoints after a warning, and disableClaw stops each one at its last
 * point. Bombardment keeps firing at random until a later roll arms another attack. The other
 * attacks fire once, and claws, regen and fangs then stay locked until their cooldowns refresh
 * them.
 */
using UnityEngine;
using UnityEngine.UI;

public class atBV01 : atFighter {
	
	public GameObject clawLGO, clawRGO, bombGO, healingMod, helperGO, fangGO, warningGO, sWarningGO, mouthPnt;
	public GameObject[] fangPntL, fangPntR;
	public float cd1, cd2, cd3, cd4, cd5, cd6, attackRate2, attackRate3, attackRate4, attackRate5, attackRate6, clawWarnTime,
				 bombSpeed, regenDuration, fangWarnTime;
	public Vector2 clawLpos, clawRpos;
	public int warnSnd, maxHelpers, growlSnd;
	private bool getNextAttack, attack1, attack2, attack3, attack4, attack5, attack6;
	private bool canClaw, canRegen, canFang;
	GameObject leftClaw, rightClaw;
	private MusicManager musicManager;
	private int rdm;
	
	
	
	/// <summary>
	/// Awake runs before Start, so both claws exist before the first attack roll can pick them.
	/// </summary>
	private void Awake() {
		deployClaws();
	}
	private void Start() {
		getNextAttack = true;
		canClaw = true;
		canRegen = true;
		canFang = true;
		musicManager = FindObjectOfType<MusicManager>();
	}
	private void deployClaws() {
		leftClaw = Instantiate(clawLGO, clawLpos, Quaternion.identity);
		rightClaw = Instantiate(clawRGO, clawRpos, Quaternion.identity);
	}
	
	
	
	
	private void FixedUpdate() {
		if (getNextAttack) {
			if (Random.value <= 0.5f && canClaw) {
				attack1 = true; attack2 = false; attack3 = false; attack4 = false; attack5 = false; attack6 = false;
				getNextAttack = false;
				cooldown(cd1);
			}
			if (Random.value <= 0.5f) {
				attack1 = false; attack2 = true; attack3 = false; attack4 = false; attack5 = false; attack6 = false;
				getNextAttack = false;
				cooldown(cd2);
			}
			if (Random.value <= 0.2f && canRegen) {
				attack1 = false; attack2 = false; attack3 = true; attack4 = false; attack5 = false; attack6 = false;
				getNextAttack = false;
				cooldown(cd3);
			}
			if (Random.value <= 0.00001f) {
				attack1 = false; attack2 = false; attack3 = false; attack4 = true; attack5 = false; attack6 = false;
				getNextAttack = false;
				cooldown(cd4);
			}
			// The count includes the boss itself, since atBV01 is an atFighter. With maxHelpers 3,
			// the boss and one other atFighter make 2 and a call is allowed; with two others the
			// count reaches 3 and calls stop.
			if (Random.value <= 0.3f && FindObjectsOfType(typeof(atFighter)).Length < maxHelpers) {
				attack1 = false; attack2 = false; attack3 = false; attack4 = false; attack5 = true; attack6 = false;
				getNextAttack = false;
				cooldown(cd5);
			}
			if (Random.value <= 0.3f && canFang) {
				attack1 = false; attack2 = false; attack3 = false; attack4 = false; attack5 = false; attack6 = true;
				getNextAttack = false;
				cooldown(cd6);
			}
		}
		
		// CLAWS
		if (attack1) {
			warnClaw();
			attack1 = false;
		}
		
		// BOMBARDMENT
		if (attack2) {
			// attack2 is not cleared. At a 0.02 s step and attackRate2 of 5, a bomb drops with
			// chance 0.1 per step until another attack is rolled.
			float r = Time.deltaTime * attackRate2;
			if (Random.value < r) {
				bombAttack();
			}
		}
		
		// RESPIRATORY SYSTEM REGENERATION
		if (attack3) {
			actRegen();
			attack3 = false;
		}
		
		// MEGA GAMMA BOMB
		if (attack4) {
			
			attack4 = false;
		}
		
		// CALL FOR BACKUP
		if (attack5) {
			callForBackup();
			attack5 = false;
		}
		
		// CARNAGE FANGS
		if (attack6) {
			warnFang();
			attack6 = false;
		}
	}
	
	
	// ACTIONS AND ATTACKS -----------------------------------------------------
	
	private void cooldown(float cd) {
		CancelInvoke ("beginNextRdmRound");
		Invoke ("beginNextRdmRound", cd);
	}
	private void beginNextRdmRound() {
		getNextAttack = true;
	}
	
	
	
	// CLAWS
	private void warnClaw() {
		canClaw = false;
		Invoke("refreshClaw", cd1);
		// Picks one claw at random and shows the warning on that side (x 2 or 18) clawWarnTime
		// seconds before it moves.
		if (Random.value <= 0.5f) {
			Instantiate(warningGO, new Vector2(2f, 2.2f), Quaternion.identity);
			Invoke("orderClawL", clawWarnTime);
		} else {
			Instantiate(warningGO, new Vector2(18f, 2.2f), Quaternion.identity);
			Invoke("orderClawR", clawWarnTime);
		}
	}
	
	private void orderClawL() {
		clawAttack(leftClaw);
	}
	private void orderClawR () {
		clawAttack(rightClaw);
	}
	/// <summary>
	/// Enabling the WaypointFollower in the claw's children starts the swipe; disableClaw then
	/// stops it at its last waypoint.
	/// </summary>
	private void clawAttack(GameObject claw) {
		musicManager.playSE("SFX", this.growlSnd);
		claw.GetComponentInChildren<WaypointFollower>().enabled = true;
		claw.GetComponentInChildren<disableClaw>().beginTrackClaw();
	}
	
	private void refreshClaw() {
		canClaw = true;
	}
	
	
	
	// BOMBARDMENT
	private void bombAttack() {
		// Eleven sideways speeds from -5 to 5. The downward speed is bombSpeed, not the prefab's.
		float[] dir = {-5.0f, -4.0f, -3.0f, -2.0f, -1.0f, 0.0f, 1.0f, 2.0f, 3.0f, 4.0f, 5.0f};
		rdm = Random.Range(0, dir.Length);
		
		GameObject newBomb = Instantiate(bombGO, mouthPnt.transform.position, Quaternion.identity);
		newBomb.GetComponent<Rigidbody2D>().velocity = new Vector2(dir[rdm], -bombSpeed);
		
	}
	
	
	
	// RESPIRATORY SYSTEM REGENERATION
	private void actRegen() {
		// healingMod stays active for regenDuration. The attack can be rolled again only after
		// cd3, which is timed separately.
		healingMod.SetActive(true);
		attack3 = false;
		canRegen = false;
		Invoke("refreshRegen", cd3);
		Invoke("cancelRegen", regenDuration);
	}
	private void refreshRegen() {
		canRegen = true;
	}
	private void cancelRegen() {
		healingMod.SetActive(false);
	}
	
	
	// CALL FOR BACKUP
	private void callForBackup() {
		Instantiate(helperGO, new Vector2(10f, 11.5f), Quaternion.identity);
	}
	
	
	
	// CARNAGE FANGS
	private void warnFang() {
		canFang = false;
		Invoke("refreshFang", cd6);
		Invoke("fangAttack", fangWarnTime);
		GameObject newWarning = Instantiate(warningGO, new Vector2(10f, 18f), Quaternion.identity);
		newWarning.GetComponent<warningSnd>().isSingle = true;
		// Small warnings go one unit below each fang point and are parented to it, so they move
		// with the point until the fangs drop after fangWarnTime.
		foreach (GameObject pntL in fangPntL) {
			GameObject newSWarning = Instantiate(sWarningGO, new Vector2(pntL.transform.position.x, pntL.transform.position.y-1), Quaternion.identity);
			newSWarning.transform.parent = pntL.transform;
		}
		foreach (GameObject pntR in fangPntR) {
			GameObject newSWarning = Instantiate(sWarningGO, new Vector2(pntR.transform.position.x, pntR.transform.position.y-1), Quaternion.identity);
			newSWarning.transform.parent = pntR.transform;
		}
	}
	private void fangAttack() {
		foreach (GameObject pntL in fangPntL) {
			GameObject newFang = Instantiate(fangGO, pntL.transform.position, Quaternion.identity);
			newFang.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, -newFang.GetComponent<enemyProjectile>().speed);
		}
		foreach (GameObject pntR in fangPntR) {
			GameObject newFang = Instantiate(fangGO, pntR.transform.position, Quaternion.identity);
			// The negative x scale mirrors the right-side fangs.
			newFang.transform.localScale = new Vector3(-3.6f, 3.6f, 3.6f);
			newFang.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, -newFang.GetComponent<enemyProjectile>().speed);
		}
	}
	private void refreshFang() {
		canFang = true;
	}
}

/// <summary>
/// Waits 0.2 s after beginTrackClaw before checking. It then disables the WaypointFollower once the
/// object sits on lastPnt.
/// </summary>
public class disableClaw : MonoBehaviour {

	public Transform lastPnt;
	private bool clawTracked;
	
	private void FixedUpdate() {
		if (clawTracked && this.transform.position == lastPnt.position) {
			clawTracked = false;
			GetComponent<WaypointFollower>().enabled = false;
		}
	}
	public void beginTrackClaw() {
		Invoke ("trackClaw", 0.2f);
	}
	private void trackClaw() {
		clawTracked = true;
	}
}
