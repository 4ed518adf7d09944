/*
 * Drives a boss that attacks mostly through its child spheres. Each round it picks an attack,
 * warns, pauses the Rotation script, and calls every atBattleSphere in spheres for a dual shot or
 * a laser. Wide shots come from the boss itself. Each attack has its own availability flag,
 * restored by a refresh timer separate from the round cooldown. Fixed Invoke delays set the
 * timing, so the warning, volley and rotation restore always follow the same sequence.
 */
using UnityEngine;

public class atBM01 : atFighter
{
    public GameObject wideShotGO, origin, glow, warning;
    public Rotation rotationScript;
    public GameObject[] spheres;

    public float cd1, cd2, cd3, cd4, attackRate2, attackRate3, attackRate4;
    public int warnSnd;

    bool getNextAttack;
    bool attack1, attack2, attack3, attack4;
    bool canWide, canDualAttack, canLaserAttack;

    MusicManager musicManager;

    void Start()
    {
        getNextAttack = true;
        canWide = true;
        canDualAttack = true;
        canLaserAttack = true;

        musicManager = FindObjectOfType<MusicManager>();
    }

    void FixedUpdate()
    {
        if (getNextAttack)
        {
            if (Random.value <= .75f && canWide && !attack3)
            {
                attack1 = true;
                attack2 = false;
                attack3 = false;
                attack4 = false;
                getNextAttack = false;
                cooldown(cd1);

            }
            if (Random.value <= .50f && canDualAttack && !attack3)
            {
                attack1 = false;
                attack2 = true;
                attack3 = false;
                attack4 = false;
                getNextAttack = false;
                cooldown(cd2);
            }
            // Later passing checks override earlier ones, so a passing laser check beats wide and
            // dual in the same round.
            if (Random.value <= 0.3f && canLaserAttack)
            {
                attack1 = false;
                attack2 = false;
                attack3 = true;
                attack4 = false;
                getNextAttack = false;
                cooldown(cd3);
            }
            if (Random.value <= 0.0005f)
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
            wideAttack();
            attack1 = false;
        }
        if (attack2)
        {
            warnDualAttack();
            attack2 = false;
        }
        if (attack3)
        {
            warnLaserAttack();
            attack3 = false;
        }
        if (attack4)
        {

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

    void wideAttack()
    {
        canWide = false;
        Invoke("refreshWide", cd1);

        GameObject wideShot = Instantiate(wideShotGO, origin.transform.position, Quaternion.identity);
        // The shot falls straight down from origin at the projectile's own speed.
        wideShot.GetComponent<Rigidbody2D>().velocity = new Vector3(0, -wideShot.GetComponent<enemyProjectile>().speed, 0f);
    }
    void refreshWide()
    {
        canWide = true;
    }

    void warnDualAttack()
    {
        // Sphere rotation is frozen for two seconds: the volley fires at one second and rotation
        // resumes at two.
        rotationScript.enabled = false;
        Invoke("orderDualAttack", 1f);        
        Invoke("restoreRotation", 2f);
    }
    void orderDualAttack()
    {
        // The cd2 lockout begins here, one second after the warning, rather than at selection.
        canDualAttack = false;
        Invoke("refreshSphereShot", cd2);

        foreach (GameObject g in spheres)
        {
            // Every entry in spheres needs an atBattleSphere, and each one fires its own pair of
            // angled shots.
            g.GetComponent<atBattleSphere>().dualAttack();
        }
    }
    void refreshSphereShot()
    {
        canDualAttack = true;
    }

    void restoreRotation()
    {
        rotationScript.enabled = true;
    }

    void warnLaserAttack()
    {
        // The warning spawns at a fixed point, and the glow stays on for the 1.5 s lead-in.
        Instantiate(warning, new Vector2(10, 20), Quaternion.identity);
        glow.SetActive(true);
        rotationScript.enabled = false;
        Invoke("orderLaserAttack", 1.5f);        
    }
    void orderLaserAttack()
    {
        glow.SetActive(false);
        // As with the dual attack, the cd3 lockout starts when the lasers fire, not at selection.
        canLaserAttack = false;
        Invoke("refreshLaserAttack", cd3);
        
        foreach (GameObject g in spheres)
        {
            g.GetComponent<atBattleSphere>().laserAttack();
        }
        // Rotation resumes 1.5 s after the lasers fire, three seconds after the warning.
        Invoke("restoreRotation", 1.5f);
    }
    void refreshLaserAttack()
    {
        canLaserAttack = true;
    }
}
