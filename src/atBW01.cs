/*
 * Runs a boss with the same roll-and-cooldown loop. Normal fans keep firing at random while armed;
 * shield, side shot, ray and halo each fire once and lock themselves until their cooldown's Invoke
 * refreshes them. Shield and ray are staged with timed Invokes: a glow warning first, then the
 * effect, then its removal. rayIsOn keeps normal and side shots from being rolled while the ray is
 * lit.
 */
using UnityEngine;
using UnityEngine.UI;

public class atBW01 : atFighter {
	
	public GameObject normalGO, normalPnt, shieldGO, sideGO, rayGO, haloGO, glowGO, warningGO, shieldGlowGO;
	public float cd1, cd2, cd3, cd4, cd5, cd6, attackRate2, attackRate3, attackRate4, attackRate5, attackRate6,
				 shieldDuration, rayWarnTime, rayDuration, shieldWarnTime;
	public int shieldWarnSnd;
	private float normalSpeed;
	private bool getNextAttack, attack1, attack2, attack3, attack4, attack5, attack6;
	private bool canShield, canSideShot, canRay, rayIsOn, canHalo;
	private MusicManager musicManager;
	
	
	
	private void Start() {
		getNextAttack = true;
		canShield = true;
		canSideShot = true;
		canRay = true;
		canHalo = true;
		rayIsOn = false;
		
		musicManager = FindObjectOfType<MusicManager>();
	}
	
	
	
	
	private void FixedUpdate() {
		if (getNextAttack) {
			// Each passing check overwrites the flags and the cooldown, so the last one to pass in
			// a step is the one armed and timed.
			if (Random.value <= 0.4f && !rayIsOn) {
				attack1 = true; attack2 = false; attack3 = false; attack4 = false; attack5 = false; attack6 = false;
				getNextAttack = false;
				cooldown(cd1);
			}
			if (Random.value <= 0.3f && canShield) {
				attack1 = false; attack2 = true; attack3 = false; attack4 = false; attack5 = false; attack6 = false;
				getNextAttack = false;
				cooldown(cd2);
			}
			if (Random.value <= 0.3f && canSideShot && !rayIsOn) {
				attack1 = false; attack2 = false; attack3 = true; attack4 = false; attack5 = false; attack6 = false;
				getNextAttack = false;
				cooldown(cd3);
			}
			if (Random.value <= 0.2f && canRay) {
				attack1 = false; attack2 = false; attack3 = false; attack4 = true; attack5 = false; attack6 = false;
				getNextAttack = false;
				cooldown(cd4);
			}
			if (Random.value <= 0.35f && canHalo) {
				attack1 = false; attack2 = false; attack3 = false; attack4 = false; attack5 = true; attack6 = false;
				getNextAttack = false;
				cooldown(cd5);
			}
			if (Random.value <= 0.00001f) {
			}
		}
		
		// NORMAL
		if (attack1) {
			// attack1 stays set, so fans repeat at random with chance deltaTime × attackRate per
			// step until another roll clears it.
			float r = Time.deltaTime * attackRate;
			if (Random.value < r) {
				normalAttack();
			}
		}
		
		// SHIELD
		if (attack2) {
			warnShield();
			attack2 = false;
		}
		
		// SIDE
		if (attack3) {
			sideAttack();
			attack3 = false;
		}
		
		// RAY
		if (attack4) {
			warnRay();
			attack4 = false;
		}
		
		// HALO
		if (attack5) {
			haloAttack();
			attack5 = false;
		}
		
		// BLACKSTAR
		if (attack6) {
			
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
	
	
	
	// NORMAL
	private void normalAttack() {
		// Each fan is seven shots with sideways speeds from -7.5 to 7.5 in steps of 2.5.
		float[] dir = {-7.5f, -5f, -2.5f, 0, 2.5f, 5f, 7.5f};
		for (int i = 0; i < dir.Length; i++) {
			GameObject newShm = Instantiate(normalGO, normalPnt.transform.position, Quaternion.identity);
			newShm.GetComponent<Rigidbody2D>().velocity = new Vector3(dir[i], -newShm.GetComponent<enemyProjectile>().speed, 0.0f);
		}
	}
	
	
	
	
	// SHIELD
	private void warnShield() {
		canShield = false;
		shieldGlowGO.SetActive(true);
		musicManager.playSE("SFX", shieldWarnSnd);
		Invoke("refreshShield", cd2);
		// The shield appears shieldWarnTime after the glow and lasts shieldDuration from then,
		// e.g. 1 + 3 = 4 s from the warning.
		Invoke("reflectShield", shieldWarnTime);
	}
	
	private void reflectShield() {
		shieldGlowGO.SetActive(false);
		Invoke("deactShield", shieldDuration);
		shieldGO.SetActive(true);
	}
	private void refreshShield() {
		canShield = true;
	}
	private void deactShield() {
		shieldGO.SetActive(false);
	}
	
	
	
	// SIDE
	private void sideAttack() {
		canSideShot = false;
		Invoke("refreshSideShot", cd3);
		Instantiate(sideGO, normalPnt.transform.position, Quaternion.identity);
	}
	
	private void refreshSideShot() {
		canSideShot = true;
	}
	
	
	
	

	// RAY
	private void warnRay() {
		canRay = false;
		Invoke("refreshRay", cd4);
		glowGO.SetActive(true);
		normalSpeed = GetComponent<horizontalMove>().speed;
		GetComponent<horizontalMove>().hasBasicMove = true;
		GetComponent<horizontalMove>().speed = normalSpeed / 2f;
		Instantiate(warningGO, new Vector2(10f, 18f), Quaternion.identity);
		// Both timers start here. The ray lights rayWarnTime after the warning and goes out
		// rayDuration after it, so with 1.5 and 5 it shines for 3.5 s. Speed stays halved until
		// disableRay restores the normalSpeed saved above.
		Invoke("rayAttack", rayWarnTime);
		Invoke("disableRay", rayDuration);
	}
	
	private void rayAttack() {
		rayGO.SetActive(true);
		rayIsOn = true;
		glowGO.SetActive(false);
	}
	private void refreshRay() {
		canRay = true;
	}
	private void disableRay() {
		rayGO.SetActive(false);
		rayIsOn = false;
		GetComponent<horizontalMove>().hasBasicMove = false;
		GetComponent<horizontalMove>().speed = normalSpeed;
	}

	
	
	
	// HALO
	private void haloAttack() {
		canHalo = false;
		Invoke("refreshHalo", cd5);
		// A single halo shot goes straight down from normalPnt at its prefab speed.
		GameObject newHalo = Instantiate(haloGO, normalPnt.transform.position, Quaternion.identity);
		newHalo.GetComponent<Rigidbody2D>().velocity = new Vector3(0.0f, -newHalo.GetComponent<enemyProjectile>().speed, 0.0f);
	}
	
	private void refreshHalo() {
		canHalo = true;
	}
}
