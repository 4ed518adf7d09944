/*
 * Runs a boss whose FixedUpdate rolls one random check per attack whenever no attack is pending,
 * arms the last check that passes and schedules the next roll with cooldown. Armed attacks fire
 * once, except the spread shot, which keeps firing at random until a later roll clears it. The
 * fire breath is a timed chain shared with flameBarrage: glow and warning, a glide to centerPos,
 * the barrage, then restoreMovement. fireWIP blocks the other fire attacks for the whole chain.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class atBU01 : atFighter {

	private Vector3 centerPos = new Vector3(10.0f, 11.0f, 0.0f);
	public GameObject laserOrbGO, laserGO, flameBallGO, energyGO, flameSparkGO, flameSparkPnt, spreadGO, spreadPnt,
	                  flameGO, warningGO, basicWarnGO, glow;
	public GameObject[] flameBallOrigin;
	public flameBarrage fBarrage;
	public float laserWarn;
	public float cd1, cd2, cd3, cd4, cd5, cd6, attackRate2, attackRate3, attackRate4, attackRate5, attackRate6, warnTime;
	public Vector2 target;
	public int warnSnd;
	/// <summary>
	/// Read once in Start. Fire breath can only be rolled once current health is at or below half
	/// of it, e.g. 400 when it starts at 800.
	/// </summary>
	private float maxHP;
	private bool getNextAttack, attack1, attack2, attack3, attack4, attack5, attack6;
	/// <summary>
	/// fireWIP is set from the breath warning until restoreMovement. While set, spark, flame ball,
	/// spread and breath cannot be chosen.
	/// </summary>
	private bool canLaserRain, canFlameBall, canFlameSpark, canFireBreath, moveToCenter, fireWIP;
	private MusicManager musicManager;
	
	
	
	private void Start() {
		getNextAttack = true;
		canLaserRain = true;
		canFlameBall = true;
		canFlameSpark = true;
		canFireBreath = true;
		fireWIP = false;
		target = FindObjectOfType<PlayerShip>().gameObject.transform.position;
		musicManager = FindObjectOfType<MusicManager>();
		maxHP = GetComponent<enHealth>().health;
	}
	

	
	private void FixedUpdate() {
		if (getNextAttack) {
			// If no check passes, getNextAttack stays true and all rolls repeat on the next step.
			// If several pass, each overwrites the flags, so only the last one's attack is armed.
			if (Random.value <= 0.4f && canLaserRain) {
				attack1 = true; attack2 = false; attack3 = false; attack4 = false; attack5 = false; attack6 = false;
				getNextAttack = false;
				cooldown(cd1);
			}
			if (Random.value <= 0.4f && canFlameSpark && !fireWIP) {
				attack1 = false; attack2 = true; attack3 = false; attack4 = false; attack5 = false; attack6 = false;
				getNextAttack = false;
				cooldown(cd2);
			}
			if (Random.value <= 0.00001f) {
			}
			if (Random.value <= 0.5f && canFlameBall && !fireWIP) {
				attack1 = false; attack2 = false; attack3 = false; attack4 = true; attack5 = false; attack6 = false;
				getNextAttack = false;
				cooldown(cd4);
			}
			if (Random.value <= 0.5f && !fireWIP) {
				attack1 = false; attack2 = false; attack3 = false; attack4 = false; attack5 = true; attack6 = false;
				getNextAttack = false;
				cooldown(cd5);
			}
			if (Random.value <= 0.35f && canFireBreath && GetComponent<enHealth>().health <= maxHP/2 && !fireWIP) {
				attack1 = false; attack2 = false; attack3 = false; attack4 = false; attack5 = false; attack6 = true;
				getNextAttack = false;
				cooldown(cd6);
			}
		}

		if (attack1) {
			genLaserOrbs();
			attack1 = false;
		}
		if (attack2) {
			flameSpark();
			attack2 = false;
		}
		if (attack3) {
		}
		if (attack4) {
			flameBall();
			attack4 = false;
		}
		// attack5 is never cleared here, so the spread shot keeps firing until another roll arms
		// something else. In FixedUpdate Time.deltaTime is the fixed step: at 0.02 s and a rate of
		// 3, r is 0.06, about three shots a second on average.
		if (attack5) {
			float r = Time.deltaTime * attackRate5;
			if (Random.value < r) {
				spreadAttack();
			}
		}
		if (attack6) {
			warnFireBreath();
			attack6 = false;
		}
		
		if (moveToCenter) {
			// MoveTowards returns centerPos exactly once the boss is within one step of it. This
			// lets the equality test end the move and start the barrage one second later.
			this.transform.position = Vector3.MoveTowards(this.transform.position, centerPos, GetComponent<horizontalMove>().speed * 2.5f * Time.deltaTime);
			if (transform.position == centerPos) {
				moveToCenter = false;
				Invoke("unleashFire", 1f);
			}
		}
	}


	/// <summary>
	/// Each call replaces the pending Invoke, so if several attacks hit in one roll, the next
	/// roll comes after the cooldown of the one chosen last.
	/// </summary>
	private void cooldown(float cd) {
		CancelInvoke ("beginNextRdmRound");
		Invoke ("beginNextRdmRound", cd);
	}
	private void beginNextRdmRound() {
		getNextAttack = true;
	}
	
	
	
	
	
	/// <summary>
	/// Seven orbs fan out from the boss with sideways speeds from -9 to 9. Then one of two laser
	/// column sets is warned, and lasers drop on it after laserWarn seconds.
	/// </summary>
	private void genLaserOrbs() {
		float[] lPos = {-9.0f, -6.0f, -3.0f, 0.0f, 3.0f, 6.0f, 9.0f};
		canLaserRain = false;
		Invoke("refreshLaserRain", cd1);
		foreach (float i in lPos) {
			GameObject newEnLaserOrbs = Instantiate (laserOrbGO, this.transform.position, Quaternion.identity);
			newEnLaserOrbs.GetComponent<Rigidbody2D>().velocity = new Vector3(i, laserOrbGO.GetComponent<enemyProjectile>().speed, 0.0f);
		}
		// Set B's six columns sit midway between set A's seven, e.g. 2.915 between 1.5 and 4.33,
		// so each set's columns fall in the other's gaps.
		if (Random.value <= 0.5f) {
			dspLaserWarning(new float[]{1.5f, 4.33f, 7.16f, 10f, 12.83f, 15.66f, 18.5f});
			Invoke("setOriginsA", laserWarn);
		} else {
			dspLaserWarning(new float[]{2.915f, 5.745f, 8.575f, 11.415f, 14.235f, 17.065f});
			Invoke("setOriginsB", laserWarn);
		}
	}
	private void setOriginsA() {
		float[] origins = {1.5f, 4.33f, 7.16f, 10f, 12.83f, 15.66f, 18.5f};
		dropLasers(origins);
	}
	private void setOriginsB() {
		float[] origins = {2.915f, 5.745f, 8.575f, 11.415f, 14.235f, 17.065f};
		dropLasers(origins);
	}
	private void dspLaserWarning(float[] origins) {
		float warnPosY = 1.75f;
		GameObject newWarning = Instantiate(warningGO, new Vector2(10f, 18f), Quaternion.identity);
		newWarning.GetComponent<warningSnd>().isSingle = true;
		foreach (float i in origins) {
			Instantiate(basicWarnGO, new Vector2(i, warnPosY), Quaternion.identity);
		}
	}
	private void dropLasers(float[] origins) {
		float ySpawnPos = 24f;
		foreach (float i in origins) {
			GameObject newLaser = Instantiate (laserGO, new Vector2(i, ySpawnPos), Quaternion.identity);
			newLaser.GetComponent<Rigidbody2D>().velocity = new Vector3(0.0f, - laserGO.GetComponent<enemyProjectile>().speed, 0.0f);
		}
	}
	private void refreshLaserRain() {
		canLaserRain = true;
	}
	/// <summary>
	/// The i-th origin takes the i-th sideways speed. Balls rise at a quarter of the prefab speed
	/// and start homing at 0.2, 0.4, 0.6 and 0.8 s.
	/// </summary>
	private void flameBall() {
		float[] directions = {-6.0f, -3.0f, 3.0f, 6.0f};
		float delay = 0.2f;
		int i = 0;
		canFlameBall = false;
		Invoke("refreshFlameBall", cd4);
		foreach (GameObject origin in flameBallOrigin) {
			GameObject newBallon = Instantiate (flameBallGO, origin.transform.position, Quaternion.identity);
			newBallon.GetComponent<Rigidbody2D>().velocity = new Vector3(directions[i], flameBallGO.GetComponent<enemyProjectile>().speed/4, 0.0f);
			newBallon.GetComponent<beginHomming>().delay = delay;
			delay += 0.2f;
			i++;
		}
	}
	private void beginChase() {
		flameBall[] fBalls = FindObjectsOfType<flameBall>();
		foreach (flameBall fb in fBalls) {
			fb.GetComponent<hommingMsle>().enabled = true;
			fb.GetComponent<enemyProjectile>().speed *= 2f;
		}
	}
	private void refreshFlameBall() {
		canFlameBall = true;
	}
	private void flameSpark() {
		Instantiate (flameSparkGO, flameSparkPnt.transform.position, Quaternion.identity);
		canFlameSpark = false;
		Invoke("refreshFlameSpark", cd2);
	}
	private void refreshFlameSpark() {
		canFlameSpark = true;
	}
	private void spreadAttack() {
		float[] dir = {-10.0f, -9.0f, -8.0f, -7.0f, -6.0f, -5.0f, -4.0f, -3.0f, -2.0f, -1.0f, 0.0f, 1.0f, 2.0f, 3.0f, 4.0f, 5.0f, 6.0f, 7.0f, 8.0f, 9.0f, 10.0f};
		int rdm = Random.Range(0, dir.Length);
		
		GameObject newStar = Instantiate(spreadGO, spreadPnt.transform.position, Quaternion.identity);
		newStar.GetComponent<Rigidbody2D>().velocity = new Vector2(dir[rdm], -newStar.GetComponent<enemyProjectile>().speed);
	}
	private void warnFireBreath() {
		glow.SetActive(true);
		canFireBreath = false;
		Invoke("refreshFireBreath", cd6);
		Instantiate(warningGO, new Vector2(10f, 20f), Quaternion.identity);
		Invoke("getToPosition", warnTime);
		fireWIP = true;
	}
	private void getToPosition() {
		glow.SetActive(false);
		GetComponent<horizontalMove>().canMove = false;
		moveToCenter = true;
	}
	private void unleashFire() {
		fBarrage.enabled = true;
	}
	public void restoreMovement() {
		moveToCenter = false;
		GetComponent<horizontalMove>().canMove = true;
		fireWIP = false;
	}
	private void refreshFireBreath() {
		canFireBreath = true;
	}
}

/// <summary>
/// After delay it enables homing, then multiplies speed by speedDelta on each physics step. The
/// growth compounds: 1.02 at 50 steps a second gives about 2.7 times per second.
/// </summary>
public class beginHomming : MonoBehaviour {

	public float delay, speedDelta;
	private bool homming;
	
	private void Start() {
		Invoke("startHomming", delay);
	}
	private void startHomming() {
		GetComponent<hommingMsle>().enabled = true;
		homming = true;
	}
	private void FixedUpdate() {
		if (homming) {
			GetComponent<enemyProjectile>().speed *= speedDelta;
		}
	}
}

public class flameBall : MonoBehaviour {

}

/// <summary>
/// Each enable starts a new barrage of maxShots flames just below the object, each with a random
/// sideways speed. After the last one it calls restoreMovement and disables itself.
/// </summary>
public class flameBarrage : MonoBehaviour {

	public GameObject flameGO;
	public int maxShots;
	public float timeBetweenShots;
	private float[] dirs = {-11f, -10f, -9f, -8f, -7f, -6f, -5f, -4f, -3f, -2f, -1f, 0f, 1f, 2f, 3f, 4f, 5f, 6f, 7f, 8f, 9f, 10f, 11f};
	private int rdm;
	
	
	
	private IEnumerator beginBarrage() {
		for (int i = 0; i < maxShots; i++) {
			instantiateFlame();
			// The wait also follows the last shot, so a barrage lasts maxShots × timeBetweenShots.
			yield return new WaitForSeconds(timeBetweenShots);
		}
		if (GetComponent<atBU01>()) {
			GetComponent<atBU01>().restoreMovement();
		}
		enabled = false;
	}
	private void instantiateFlame() {
		rdm = Random.Range(0, dirs.Length);
		GameObject newFlame = Instantiate(flameGO, new Vector2(transform.position.x, transform.position.y-1f), Quaternion.identity);
		newFlame.GetComponent<Rigidbody2D>().velocity = new Vector2(dirs[rdm], -newFlame.GetComponent<enemyProjectile>().speed);
	}
	
	private void OnEnable() {
		StartCoroutine(beginBarrage());
	}
}

/// <summary>
/// Follows the player's x until it is within xThreshold/2 of it while at or above minY. It then
/// stops, waits reactionTime and moves at accelSpeed toward where the player was at that moment.
/// Reaching minY first makes it slide down to groundY instead.
/// </summary>
public class flameSpark : MonoBehaviour {

	public float xThreshold, accelSpeed, reactionTime, minY, groundY;
	private Vector3 target;
	private bool trackTarget, accelerate, stickToGround;
	
	
	
	private void Start() {
		trackTarget = true;
	}
	
	private void FixedUpdate() {
		if (trackTarget) {
			// Without a PlayerShip the lookup throws, tracking stops and the last target value is
			// used.
			try {
				target = FindObjectOfType<PlayerShip>().gameObject.transform.position;
			} catch {
				Debug.LogWarning("Cannot find target");
				trackTarget = false;
			}
			if (transform.position.x >= target.x - xThreshold/2 && transform.position.x <= target.x + xThreshold/2) {
				if (transform.position.y >= minY) {
					trackTarget = false;
					GetComponent<enemyProjectile>().speed = 0f;
					Invoke ("beginAcceleration", reactionTime);
				}
			}
			if (transform.position.y <= minY) {
				trackTarget = false;
				stickToGround = true;
			}
		}
		
		if (accelerate) {
			transform.position = Vector3.MoveTowards(transform.position, target, accelSpeed * Time.deltaTime);
		}
		
		if (stickToGround) {
			transform.position = Vector3.MoveTowards(transform.position, new Vector2(transform.position.x, groundY), accelSpeed * Time.deltaTime);
		}
	}
	private void beginAcceleration() {
		accelerate = true;
	}
}
