/*
 * Controls a boss that picks one of four attacks each round: a fan spread, falling asteroids, halo
 * shots or a delayed shadow, with later passing checks overriding earlier ones. Asteroids and
 * halos fire at random each physics step for as long as their pick stands. Spread and shadow run
 * once and lock out until their refresh timers fire. The shadow is split into a warning phase and
 * a spawn after warnTime.
 */
using UnityEngine;

public class atBN01 : atFighter
{
    public GameObject spreadGO, asteroidGO, haloG0, shadowGO, spreadPod, haloPod, shadowPod, asteroidPod,
                        warning, glow;
    public float cd1, cd2, cd3, cd4, attackRate2, attackRate3, attackRate4, warnTime;
    public int warnSnd;

    bool getNextAttack;
    bool attack1, attack2, attack3, attack4;
    bool canSpread, canShadow;

    float rdmX;

    MusicManager musicManager;

    void Start()
    {
        getNextAttack = true;
        canSpread = true;
        canShadow = true;

        musicManager = FindObjectOfType<MusicManager>();
    }

    void FixedUpdate()
    {
        if (getNextAttack)
        {
            if (Random.value <= .80f && canSpread)
            {
                attack1 = true;
                attack2 = false;
                attack3 = false;
                attack4 = false;
                getNextAttack = false;
                cooldown(cd1);

            }
            // At 0.95 this check passes in most rounds and replaces a spread pick, though the halo
            // or shadow checks below can still override it.
            if (Random.value <= 0.95f)
            {
                attack1 = false;
                attack2 = true;
                attack3 = false;
                attack4 = false;
                getNextAttack = false;
                cooldown(cd2);
            }
            if (Random.value <= 0.6f)
            {
                attack1 = false;
                attack2 = false;
                attack3 = true;
                attack4 = false;
                getNextAttack = false;
                cooldown(cd3);
            }
            if (Random.value <= 0.4f && canShadow)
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
            spreadAttack();
            attack1 = false;
        }

        if (attack2)
        {
            // This is a per-step chance: with a 0.02 s step and attackRate2 of 5 it is 0.1, about
            // five asteroids per second.
            float ObjectsPerSecond = Time.deltaTime * attackRate2;

            if (Random.value < ObjectsPerSecond)
            {
                asteroidCall();
            }
        }

        if (attack3)
        {
            float ObjectsPerSecond = Time.deltaTime * attackRate3;

            if (Random.value < ObjectsPerSecond)
            {
                haloAttack();
            }
        }

        if (attack4)
        {
            warnShadow();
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

    void spreadAttack()
    {
        canSpread = false;
        // canSpread stays false for cd1, the same delay as the round that chose it.
        Invoke("refreshSpread", cd1);

        // Seven bullets get x velocities from -6 to 6 in steps of 2, all at the projectile's
        // downward speed.
        float[] spread = { -6, -4, -2, 0, 2, 4, 6 };
        foreach (float i in spread)
        {
            GameObject bullet = Instantiate(spreadGO, spreadPod.transform.position, Quaternion.identity);
            bullet.GetComponent<Rigidbody2D>().velocity = new Vector2(i, -bullet.GetComponent<enemyProjectile>().speed);
        }
    }
    void refreshSpread()
    {
        canSpread = true;
    }

    void asteroidCall()
    {
        // Float Random.Range spans the full play-field width, both ends included, with no inset
        // for the asteroid's size.
        rdmX = Random.Range(globalVars.Instance.minX, globalVars.Instance.maxX);
        // x is random but y comes from asteroidPod, so asteroids enter along one horizontal line.
        GameObject asteroid = Instantiate(asteroidGO, new Vector2(rdmX, asteroidPod.transform.position.y), Quaternion.identity);
        asteroid.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -asteroid.GetComponent<enemyProjectile>().speed);
    }

    void haloAttack()
    {
        // The halo spawns turned -90 degrees about z but still moves straight down.
        GameObject halo = Instantiate(haloG0, haloPod.transform.position, Quaternion.Euler(0f, 0f, -90f));
        halo.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -halo.GetComponent<enemyProjectile>().speed);
    }

    void warnShadow()
    {
        glow.SetActive(true);
        // canShadow clears at the warning and is refreshed only cd4 after the shadow spawns, so
        // the lockout lasts warnTime plus cd4.
        canShadow = false;
        Instantiate(warning, new Vector2(10, 20), Quaternion.identity);

        Invoke("shadowAttack", warnTime);
    }
    void shadowAttack()
    {
        glow.SetActive(false);
        Invoke("refreshShadow", cd4);
        // No velocity is set for the shadow here.
        Instantiate(shadowGO, shadowPod.transform.position, Quaternion.identity);
    }
    void refreshShadow()
    {
        canShadow = true;
    }
}
