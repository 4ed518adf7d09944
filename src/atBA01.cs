/*
 * Runs a boss's attack pattern on top of atFighter, whose projectile prefab and attackRate it
 * uses. While getNextAttack is set, random rolls each physics step pick one of four attacks, and
 * cooldown schedules beginNextRdmRound to allow the next pick. Attacks 1 to 3 keep firing at
 * random, with a chance per step set by their rate. Attack 4 happens once: it triggers an
 * animation and a warning sound, and fireLaser, called from laserAttack, spawns the laser as a
 * child.
 */
using UnityEngine;

public class atBA01 : atFighter
{
    public GameObject spreadGO;
    public GameObject trackingGO;
    public GameObject laserGO;
    public float cd1;
    public float cd2;
    public float cd3;
    public float cd4;

    public float attackRate2;
    public float attackRate3;
    public float attackRate4;

    public Vector2 target;
    public int warnSnd;
    bool getNextAttack;
    bool attack1;
    bool attack2;
    bool attack3;
    bool attack4;
    MusicManager musicManager;


    // Use this for initialization
    void Start()
    {
        getNextAttack = true;
        // The player's position is captured once here and is not updated afterwards.
        target = FindObjectOfType<PlayerShip>().gameObject.transform.position;
        musicManager = FindObjectOfType<MusicManager>();
    }

    void FixedUpdate()
    {
        if (getNextAttack)
        {
            // The checks run in sequence with fresh random values, so a later success overrides an
            // earlier one and replaces its cooldown Invoke; when none succeeds, picking
            // repeats next step.
            if (Random.value <= 0.4f)
            {
                attack1 = true;
                attack2 = false;
                attack3 = false;
                attack4 = false;
                getNextAttack = false;
                cooldown(cd1);
            }
            // Because later rolls override earlier ones, the final odds per picking step are:
            // attack 4 0.25, attack 3 0.225, attack 2 0.1575, attack 1 0.147, and no pick 0.2205.
            if (Random.value <= 0.3f)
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
            if (Random.value <= 0.25f)
            {
                attack1 = false;
                attack2 = false;
                attack3 = false;
                attack4 = true;
                getNextAttack = false;
                cooldown(cd4);
            }
        }

        // Attack flags are cleared only when another pick succeeds, so a picked attack keeps
        // firing past its cooldown until a new roll lands.
        if (attack1)
        {
            // With attackRate 2 and a 0.02 s physics step, the chance is 0.04 per step, about two
            // volleys per second on average.
            float fireCheck = Time.deltaTime * attackRate;
            if (Random.value < fireCheck) { dualAttack(); }
        }
        if (attack2)
        {
            float fireCheck = Time.deltaTime * attackRate2;
            if (Random.value < fireCheck) { spreadAttack(); }
        }
        if (attack3)
        {
            float fireCheck = Time.deltaTime * attackRate3;
            if (Random.value < fireCheck) { trackingMissile(); }
        }
        if (attack4)
        {
            laserBarrage();
            // Clearing the flag at once makes the laser start only once per pick.
            attack4 = false;
        }
    }

    void cooldown(float cd)
    {
        // Cancelling first leaves only one pending beginNextRdmRound; otherwise overrides within
        // one step would leave several timers, and the shortest would reopen picking early.
        CancelInvoke("beginNextRdmRound");
        Invoke("beginNextRdmRound", cd);
    }
    void beginNextRdmRound()
	{
		getNextAttack = true;
	}

    void dualAttack()
    {
        // Two bullets spawn 0.41 to each side and 0.7 below, falling straight down at the speed
        // read from the projectile prefab's enemyProjectile.
        GameObject bullLeft = Instantiate(projectile, new Vector3(transform.position.x - 0.41f, transform.position.y - 0.7f), Quaternion.identity);
        bullLeft.GetComponent<Rigidbody2D>().velocity = new Vector3(0, -projectile.GetComponent<enemyProjectile>().speed, 0);

        GameObject bullRight = Instantiate(projectile, new Vector3(transform.position.x + 0.41f, transform.position.y - 0.7f), Quaternion.identity);
        bullRight.GetComponent<Rigidbody2D>().velocity = new Vector3(0, -projectile.GetComponent<enemyProjectile>().speed, 0);
    }

    void spreadAttack()
    {
        // Nine horizontal parts from -12 to 12 in steps of 3; the whole velocity is halved, so 12
        // with a prefab speed of 8 gives (6, -4).
        float[] directions = new float[9] {-12,-9,-6,-3,0,3,6,9,12};
        foreach (float hDir in directions)
        {
            GameObject temp = Instantiate(spreadGO, transform.position, Quaternion.identity);
            temp.GetComponent<Rigidbody2D>().velocity = new Vector2(hDir, -projectile.GetComponent<enemyProjectile>().speed) * 0.5f;
        }
    }

    void trackingMissile()
    {
        // Two missiles spawn 0.9 to each side and 0.72 above; no velocity is set here, so the
        // prefab moves them.
        Instantiate(trackingGO, new Vector2((transform.position.x + .9f), (transform.position.y + 0.72f)),
            Quaternion.identity);
        Instantiate(trackingGO, new Vector2((transform.position.x - .9f), (transform.position.y + 0.72f)), 
            Quaternion.identity);
    }

    void laserBarrage()
    {
        GetComponentInChildren<Animator>().SetTrigger("laserTrigger");
        musicManager.playSE("SFX", warnSnd);
    }

    public void fireLaser()
    {
        GameObject laser = Instantiate(laserGO, new Vector2((transform.position.x + 0.13f), (transform.position.y - 6.5f)),
            Quaternion.identity);
        // Parenting makes the laser follow the boss as it moves.
        laser.transform.parent = gameObject.transform;
    }
}
