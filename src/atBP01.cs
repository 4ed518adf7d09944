/*
 * Drives a boss with four attacks: random-angle gun shots, a warned tri-laser, and two laser-pod
 * moves that it starts on pods found by name. Awake spawns the pod prefab and looks up laserPodL
 * and laserPodR before Start runs, and attack picking begins 0.5 s after Start. Picks follow the
 * same open-round, cooldown and can-flag pattern as atBO01. The two pod attacks, however, are
 * unlocked only by the laserPod callbacks refreshCornerSweep and refreshSideSweep, not by timers.
 */
using UnityEngine;

public class atBP01 : atFighter {
    public GameObject gunGO;
    public GameObject triLaserG0;

    public GameObject gunPod;
    public GameObject warning;
    public GameObject glow;

    public GameObject laserPods;
    // Attack Handlers
    public float cd1;
    public float cd2;
    public float cd3;
    public float cd4;

    public float attackRate2;
    public float attackRate3;
    public float attackRate4;

    public float warnTime;

    public int warnSnd;

    /// <summary>
    /// Set by getPods through GameObject.Find, which gives null if no object has that name.
    /// </summary>
    private GameObject lPod;
    private GameObject rPod;
    private bool getNextAttack;
    private bool attack1;
    private bool attack2;
    private bool attack3;
    private bool attack4;

    private bool canTriLaser;
    private bool canCornerSweep;
    private bool canSideSweep;

    private MusicManager musicManager;

    private int rdm;

    void Awake() {
        Instantiate(laserPods, new Vector2(10f, 12.5f), Quaternion.identity);
        getPods();
    }

    void Start () {
        getNextAttack = false;

        canTriLaser = true;
        canSideSweep = true;
        canCornerSweep = true;
        musicManager = FindObjectOfType<MusicManager>();

        // Picking stays off for half a second, then delayAttacks opens the first round.
        Invoke("delayAttacks", 0.5f);
    }

    void delayAttacks() {
        getNextAttack = true;
    }

    void FixedUpdate() {
		if(getNextAttack) {
			// As elsewhere, later checks in the same step overwrite earlier picks and their
			// cooldowns.
			if(Random.value <= 0.6f) {
				attack1 = true;

				attack2 = false;
				attack3 = false;
				attack4 = false;

				getNextAttack = false;

				cooldown(cd1);
			}
			if(Random.value <= 0.2f && canTriLaser) {
				attack2 = true;

				attack1 = false;
				attack3 = false;
				attack4 = false;

				getNextAttack = false;
				
				cooldown(cd2);
			}
			// Because this check clears canSideSweep, the next check cannot pass in the same step.
			// rotatingAttack then locks the corner sweep, and the pod's refreshRotation unlocks
			// only the side sweep. A side sweep likewise leaves only the corner sweep for
			// refreshSweep to unlock, so after the first pod attack the two kinds alternate.
			if(Random.value <= 0.6f && canCornerSweep) {
                canSideSweep = false;

				attack3 = true;

				attack1 = false;
				attack2 = false;
				attack4 = false;

				getNextAttack = false;
				
				cooldown(cd3);
			}
			if(Random.value <= 0.6f && canSideSweep) {
                canCornerSweep = false;

				attack4 = true;

				attack1 = false;
				attack2 = false;
				attack3 = false;

				getNextAttack = false;

				cooldown(cd4);
			}
		}

        if(attack1) {
            // As with the barrier roll in atBO01, attack1 stays set and fires gunAttack on a
            // per-step chance of deltaTime times attackRate.
            float r = Time.deltaTime * attackRate;
            if(Random.value < r) { gunAttack(); }
        }
		if(attack2) {
			warnTriLaser();
			attack2 = false;
		}
		if(attack3) {
			rotatingAttack();
			attack3 = false;
		}
		if(attack4) {
			sideSweepAttack();
			attack4 = false;
		}
	}

	void cooldown(float cd) {
		CancelInvoke("beginNextRdmRound");
		Invoke("beginNextRdmRound", cd);
	}
	void beginNextRdmRound() {
		getNextAttack = true;
	}

    void getPods() {
        lPod = GameObject.Find("laserPodL");
        rPod = GameObject.Find("laserPodR");
    }

    void gunAttack() {
        // Holds 21 horizontal speeds from -10 to 10. Random.Range with int bounds excludes 21, so
        // rdm runs from 0 to 20 and every entry can be picked.
        float[] velocities = new float[] { -10f, -9f, -8f, -7f, -6f, -5f, -4f, -3f, -2f, -1f, 0f, 1f, 2f, 3f, 4f, 5f, 6f, 7f, 8f, 9f, 10f };

        rdm = Random.Range(0, 21);

        GameObject bullet = Instantiate(gunGO, gunPod.transform.position, Quaternion.identity);
        bullet.GetComponent<Rigidbody2D>().velocity = new Vector2(velocities[rdm], -bullet.GetComponent<enemyProjectile>().speed);
    }

    void warnTriLaser() {
        canTriLaser = false;

        glow.SetActive(true);

        Instantiate(warning, new Vector2(10f, 20f), Quaternion.identity);
        // The laser fires warnTime seconds after the warning, and canTriLaser returns cd2 after
        // that, so the attack stays locked for warnTime plus cd2.
        Invoke("triLaser", warnTime);
    }

    void triLaser() {
        glow.SetActive(false);

        triLaserG0.SetActive(true);
        Invoke("refreshTriLaser", cd2);
    }

    void refreshTriLaser() {
        canTriLaser = true;
    }

    void rotatingAttack() {
        canCornerSweep = false;

        // Even odds of turning the left pod or the right pod; only one pod moves per attack.
        if (Random.value <= 0.5f) {
            lPod.GetComponent<laserPod>().rotateLeftPod();
        }
        else {
            rPod.GetComponent<laserPod>().rotateRightPod();
        }
    }

    public void refreshCornerSweep() {
        canCornerSweep = true;
    }

    void sideSweepAttack() {
        canSideSweep = false;

        if (Random.value <= 0.5f)
        {
            lPod.GetComponent<laserPod>().goRight();
        }
        else
        {
            rPod.GetComponent<laserPod>().goLeft();
        }
    }

    public void refreshSideSweep() {
        canSideSweep = true;
    }
}
