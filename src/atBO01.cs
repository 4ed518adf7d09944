/*
 * Drives a boss that, in FixedUpdate, rolls for one of four attacks whenever a round is open, then
 * carries out the pick: a ball drifting diagonally, falling barriers at a random x, an 11-way
 * diamond spread, or a bomb with a warning. A pick closes the round, and cooldown schedules
 * beginNextRdmRound to reopen it. The barrier, spread and bomb attacks also clear their own
 * can-flags, which separate Invoke calls restore. The ball and barrier checks cap how many
 * fireBall and iceBarrier objects may exist at once. Start opens the first round and sets every
 * can-flag true.
 */
using UnityEngine;

public class atBO01 : atFighter {
	public GameObject      iceBallGO; 
	public GameObject   iceBarrierGO;
	public GameObject       diamondGO;
	public GameObject         bombGO;
    public GameObject        warn;
	public GameObject        walls;
	public GameObject iceWallGenPnt;
	public GameObject  spreadOrigin;

	public float cd1;
	public float cd2;
	public float cd3;
	public float cd4;
	public float attackRate2;
	public float attackRate3;
	public float attackRate4;

	public int warnSnd;

	public int maxBalls;
	public int maxWalls;

	// Private:
	private float rdmX;
	/// <summary>
	/// True while a round is open and FixedUpdate may roll a new attack; any pick clears it and
	/// beginNextRdmRound sets it again.
	/// </summary>
	private bool getNextAttack;

	// Attack Handlers
	private bool attack1;
	private bool attack2;
	private bool attack3;
	private bool attack4;
	
	/// <summary>
	/// Per-attack locks: each is set false when its attack fires and back to true after that
	/// attack's cooldown by refreshWall, refreshSpread or resfreshBomb.
	/// </summary>
	private bool canWall;
	private bool canSpread;
	private bool canBomb;
    private MusicManager musicManager;

    void Start() {
        getNextAttack = true;
        canSpread = true;
        canBomb = true;
        canWall = true;
        musicManager = FindObjectOfType<MusicManager>();

        // Spawned once at the world origin; no reference to it is kept.
        Instantiate(walls, new Vector2(0f, 0f), Quaternion.identity);
    }

    void FixedUpdate() {
		// Assign attacks every cooldown time
		if(getNextAttack) {
			// Each check below can pass in the same step. Every pass clears the other flags, so
			// the last one to pass wins, and its cooldown replaces the earlier ones.
			if(Random.value <= 0.7f && FindObjectsOfType(typeof(fireBall)).Length < maxBalls) {
                attack1 = true;

                attack2 = false;
				attack3 = false;
				attack4 = false;

				getNextAttack = false;

				cooldown(cd1);
			}
			if(Random.value <= 0.5f && canWall && FindObjectsOfType(typeof(iceBarrier)).Length < maxWalls) {
				attack2 = true;

				attack3 = false;
				attack1 = false;
				attack4 = false;

				getNextAttack = false;
				
				cooldown(cd2);
			}
			if(Random.value <= 0.6f && canSpread) {
				attack3 = true;

                attack1 = false;
				attack2 = false;
				attack4 = false;

				getNextAttack = false;
				
				cooldown(cd3);
			}
            if(Random.value <= 0.3f && canBomb) {
                attack4 = true;

                attack1 = false;
                attack2 = false;
                attack3 = false;

                getNextAttack = false;

                cooldown(cd4);
            }
        }

        // Execute attack given

        if(attack1) {
            iceBallAttack();
            attack1 = false;
		}
		// attack2 is not cleared after firing, so while it stays picked it rolls every step; with
		// attackRate2 at 2 and a 0.02 s step, r is 0.04, about two barriers a second.
		if(attack2) {
			float r = Time.deltaTime * attackRate2;
			if(Random.value < r) { iceBlockAttack(); }
		}
		if(attack3) {
			spreadAttack();
			attack3 = false;
		}
        if(attack4) {
            iceBomb();
            attack4 = false;
        }
    }

	void cooldown(float cd) {
		// Cancelling first leaves only one pending reopen, so a later pick in the same step
		// replaces the earlier timer instead of adding a second.
		CancelInvoke("beginNextRdmRound");
		Invoke("beginNextRdmRound", cd);
	}
	void beginNextRdmRound() {
		getNextAttack = true;
	}

    void iceBallAttack() {
        float sign;

        if (Random.value < 0.5f) { sign = -1f; }
        else { sign = 1f; }

        GameObject iceB = Instantiate(iceBallGO, this.transform.position, Quaternion.identity);
		// Drifts one unit per second left or right while falling at the prefab's enemyProjectile
		// speed.
		iceB.GetComponent<Rigidbody2D>().velocity = new Vector2 (sign, -iceB.GetComponent<enemyProjectile>().speed);
    }

	void iceBlockAttack() {
		canWall = false;
		Invoke("refreshWall", cd2);

		// Random x between the globalVars bounds; the height comes from iceWallGenPnt.
		rdmX = Random.Range(globalVars.Instance.minX, globalVars.Instance.maxX);

        GameObject iceB = Instantiate(iceBarrierGO, new Vector2 (rdmX, iceWallGenPnt.transform.position.y), Quaternion.identity);
		iceB.GetComponent<Rigidbody2D>().velocity = new Vector2 (0f, -iceB.GetComponent<enemyProjectile>().speed);
	}

	void refreshWall() {
		canWall = true;
	}

	void spreadAttack() {
		canSpread = false;
		Invoke("refreshSpread", cd3);

		// Eleven diamonds with x speeds from -15 to 15 in steps of 3, each falling at its prefab
		// speed, form a symmetric fan.
		float[] velocities = new float[] { -15f, -12f, -9f, -6f, -3f, 0f, 3f, 6f, 9f, 12f, 15f };
        
		foreach(float velocity in velocities) {
            GameObject diamond = Instantiate(diamondGO, spreadOrigin.transform.position, Quaternion.identity);
			diamond.GetComponent<Rigidbody2D>().velocity = new Vector2(velocity, -diamond.GetComponent<enemyProjectile>().speed);
		}
	}

	void refreshSpread() {
		canSpread = true;
	}

    void iceBomb() {
        canBomb = false;
        Invoke("resfreshBomb", cd4);

        // The warning goes to a fixed world point, not to the boss.
        Instantiate(warn, new Vector2(10f, 20f), Quaternion.identity);

        GameObject bomb = Instantiate(bombGO, spreadOrigin.transform.position, Quaternion.identity);
        bomb.GetComponent<Rigidbody2D>().velocity = new Vector3(0f, -bomb.GetComponent<enemyProjectile>().speed, 0f);
    }

    void resfreshBomb() {
        canBomb = true;
    }
}
