/*
 * Runs a third boss's attack pattern with the same roll-and-cooldown scheme. It calls one helper
 * while the number of atFighter objects is under maxHelpers. It sweeps an arm shot from one of two
 * spawn points and fires three eyes in a fan. Once health drops to half, it can also spawn an eye
 * lock. Full health is taken from enHealth at Start, so whatever health the boss has then counts
 * as the maximum.
 */
using UnityEngine;

public class atBC01 : atFighter
{
    public GameObject sweepGO;
    public GameObject eyeGO;
    public GameObject eyeLockGO;
    public GameObject spawnPnt1;
    public GameObject spawnPnt2;
    public GameObject eyePnt;
    public GameObject helper;
    public float cd1;
    public float cd2;
    public float cd3;
    public float cd4;

    public float attackRate2;
    public float attackRate3;
    public float attackRate4;

    public Vector2 target;
    public int warnSnd;
    public int maxHelpers;

    bool getNextAttack;
    bool attack1;
    bool attack2;
    bool attack3;
    bool attack4;
    MusicManager musicManager;
	float maxlife;
	// Use this for initialization
	void Start () {
        getNextAttack = true;
        target = FindObjectOfType<PlayerShip>().gameObject.transform.position;
        musicManager = FindObjectOfType<MusicManager>();
		maxlife = this.GetComponent<enHealth>().health;
    }
	
	void FixedUpdate () {
		// Later successful checks override earlier ones, each replacing the cooldown Invoke.
		if (getNextAttack)
		{
			// This boss is an atFighter too, so it counts toward maxHelpers.
			if (Random.value <= 0.3f && FindObjectsOfType<atFighter>().Length < maxHelpers)
			{
				attack1 = true;
				attack2 = false;
				attack3 = false;
				attack4 = false;
				getNextAttack = false;
				cooldown(cd1);
			}
			if (Random.value <= 0.4f)
			{
				attack1 = false;
				attack2 = true;
				attack3 = false;
				attack4 = false;
				getNextAttack = false;
				cooldown(cd2);
			}
			if (Random.value <= 0.3f)
			{
				attack1 = false;
				attack2 = false;
				attack3 = true;
				attack4 = false;
				getNextAttack = false;
				cooldown(cd3);
			}
			// Eye lock can only be picked at or below half health; with a maxlife of 100, health
			// must be 50 or lower.
			if (Random.value <= 0.3f && this.GetComponent<enHealth>().health <= this.maxlife / 2)
			{
				attack1 = false;
				attack2 = false;
				attack3 = false;
				attack4 = true;
				getNextAttack = false;
				cooldown(cd4);
			}
		}

		if (attack1)
		{
			// Backup and eye lock happen once per pick and clear their flags, while sweeps and eye
			// shots repeat until the next pick.
			callForBackup();
			attack1 = false;
		}
		if (attack2)
		{
			float fireCheck = Time.deltaTime * attackRate2;
			if (Random.value < fireCheck) { sweepArms(); }
		}


		if (attack3)
		{
			float fireCheck = Time.deltaTime * attackRate3;
			if (Random.value < fireCheck) { eyeAttack(); }
		}
		if (attack4)
		{
			eyeLock();
			attack4 = false;
		}

	}

	void cooldown(float cd)
	{
		CancelInvoke("beginNextRdmRound");
		Invoke("beginNextRdmRound", cd);
	}
	void beginNextRdmRound()
	{
		getNextAttack = true;
	}

	void callForBackup()
	{
		Instantiate(this.helper, new Vector2(10, 11.5f), Quaternion.identity);
	}
	void sweepArms()
	{
        // A coin flip picks the left or right spawn point.
        if (Random.value >= 0.5f)
        {
            GameObject sweepLeft = Instantiate(sweepGO, spawnPnt1.transform.position, spawnPnt1.transform.rotation);
            // rotation.z is the quaternion's z part, not an angle; a 30-degree turn about z gives
            // about 0.259, or about 2.59 units per second sideways.
            sweepLeft.GetComponent<Rigidbody2D>().velocity = new Vector2((spawnPnt1.transform.rotation.z * 10), -projectile.GetComponent<enemyProjectile>().speed);
        }
        else
        {
            GameObject sweepRight = Instantiate(sweepGO, spawnPnt2.transform.position, spawnPnt2.transform.rotation);
            sweepRight.GetComponent<Rigidbody2D>().velocity = new Vector2((spawnPnt2.transform.rotation.z * 10), -projectile.GetComponent<enemyProjectile>().speed);
        }
	}

	void eyeAttack()
	{
		GameObject eye1 = Instantiate(this.eyeGO, this.eyePnt.transform.position, Quaternion.identity);
		GameObject eye2 = Instantiate(this.eyeGO, this.eyePnt.transform.position, Quaternion.identity);
		GameObject eye3 = Instantiate(this.eyeGO, this.eyePnt.transform.position, Quaternion.identity);
        // The three eyes fan out at -4, 0 and 4 horizontally with the same downward speed.
        eye1.GetComponent<Rigidbody2D>().velocity = new Vector2(-4, -projectile.GetComponent<enemyProjectile>().speed);
        eye2.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -projectile.GetComponent<enemyProjectile>().speed);
        eye3.GetComponent<Rigidbody2D>().velocity = new Vector2(4, -projectile.GetComponent<enemyProjectile>().speed);
    }

	void eyeLock()
	{
		Instantiate(this.eyeLockGO, this.eyePnt.transform.position, Quaternion.identity);
	}
}
