/*
 * Runs a boss that picks attacks in rounds: each passing chance check overwrites the previous
 * pick, and cooldown sets when the next round opens. The cannon and bomb picks keep firing at
 * random every physics step. Helper calls and the eye laser fire once, then lock themselves out
 * with their own refresh timers. The laser also waits until both mask objects are destroyed. It
 * freezes horizontal movement, and nothing here restores it; moveAgain.restoreMovement is the
 * shown code that turns it back on.
 */
using UnityEngine;

public class atBL01 : atFighter
{
    public GameObject cannonFireG0, bombGO, laserGOl, laserGOr, cannonPod1, cannonPod2, eyeCore, helper1, helper2,
                        warnPod1, warnPod2, warning, glow, mask1, mask2;

    public GameObject[] bombPods;

    public float cd1, cd2, cd3, cd4, attackRate2, attackRate3, attackRate4, warnTime;
    public int warnSnd;
    public int maxHelpers;

    bool getNextAttack;
    bool attack1, attack2, attack3, attack4;
    bool canCallHelp, canLaser;

    MusicManager musicManager;

    void Start()
    { 
        getNextAttack = true;
        canCallHelp = true;
        canLaser = true;

        musicManager = FindObjectOfType<MusicManager>();
    }

    void FixedUpdate()
    {
        // Each check makes a fresh random draw and later successes win, so the laser check takes
        // precedence whenever it passes and its conditions hold.
        if (getNextAttack)
        {
            if (Random.value <= .8f)
            {
                attack1 = true;
                attack2 = false;
                attack3 = false;
                attack4 = false;
                getNextAttack = false;
                cooldown(cd1);

            }
            if (Random.value <= .8f)
            {
                attack1 = false;
                attack2 = true;
                attack3 = false;
                attack4 = false;
                getNextAttack = false;
                cooldown(cd2);
            }
            // The count covers every active atFighter, this boss among them, so with maxHelpers of
            // 3 a call passes only while at most one other fighter is present.
            if (Random.value <= 0.4f && FindObjectsOfType(typeof(atFighter)).Length < maxHelpers && canCallHelp)
            {
                attack1 = false;
                attack2 = false;
                attack3 = true;
                attack4 = false;
                getNextAttack = false;
                cooldown(cd3);
            }
            // A destroyed Unity object also compares equal to null, so the laser becomes available
            // once both masks have been destroyed.
            if (Random.value <= .33f && canLaser && mask1 == null && mask2 == null)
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
            // This is a per-step chance driven by attackRate rather than attackRate2; with a 0.02
            // s step and a rate of 5, one step in ten fires.
            float ObjectsPerSecond = Time.deltaTime * attackRate;

            if (Random.value < ObjectsPerSecond)
            {
                cannonAttack();
            }
        }

        if (attack2)
        {
            float ObjectsPerSecond = Time.deltaTime * attackRate2;

            if (Random.value < ObjectsPerSecond)
            {
                bombAttack();
            }
        }

        if (attack3)
        {
            callHelp();
            attack3 = false;
        }

        if (attack4)
        {
            eyeWarn();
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

    void cannonAttack()
    {
        // There are seven horizontal offsets, and integer Random.Range excludes 7, so rdm indexes
        // 0 through 6.
        float[] shotOffsets = { -6, -4, -2, 0, 2, 4, 6 };
        int rdm = Random.Range(0, 7);

        GameObject projectileD1 = Instantiate(cannonFireG0, cannonPod1.transform.position, Quaternion.identity);
        projectileD1.GetComponent<Rigidbody2D>().velocity = new Vector3(shotOffsets[rdm], -projectileD1.GetComponent<enemyProjectile>().speed, 0f);

        // Each pod draws its own offset, so the two shells can spread to different sides.
        rdm = Random.Range(0, 7);
        GameObject projectileD2 = Instantiate(cannonFireG0, cannonPod2.transform.position, Quaternion.identity);
        projectileD2.GetComponent<Rigidbody2D>().velocity = new Vector3(shotOffsets[rdm], -projectileD2.GetComponent<enemyProjectile>().speed, 0f);
    }

    void bombAttack()
    {
        GameObject bomb = Instantiate(bombGO, transform.position, Quaternion.identity);
        bomb.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -bomb.GetComponent<enemyProjectile>().speed);
    }

    void callHelp()
    {
        canCallHelp = false;
        // Helpers lock out for cd3 from the call, on top of the count limit checked in
        // FixedUpdate.
        Invoke("refreshHelp", cd3);

        // Either helper spawns with equal odds at a fixed point.
        if (Random.value <= 0.5f)
        {
            Instantiate(helper1, new Vector2(10, 5.5f), Quaternion.identity);
        }
        else
        {
            Instantiate(helper2, new Vector2(10, 5.5f), Quaternion.identity);
        }
        
    }
    void refreshHelp()
    {
        canCallHelp = true;
    }

    void eyeWarn()
    {
        canLaser = false;
        // The boss stays still from the warning through the laser, and nothing in this class sets
        // canMove back to true.
        GetComponent<horizontalMove>().canMove = false;
        glow.SetActive(true);

        // The cd4 lockout starts at the warning, not when the laser fires.
        Invoke("refreshLaser", cd4);

        if (Random.value <= 0.5f)
        {
            // The warning appears at this side's pod, and the matching laser follows warnTime
            // seconds later.
            Instantiate(warning, warnPod1.transform.position, Quaternion.identity);
            Invoke("eyeLaserL", warnTime);
        }
        else
        {
            Instantiate(warning, warnPod2.transform.position, Quaternion.identity);
            Invoke("eyeLaserR", warnTime);
        }
    }
    void eyeLaserL()
    {
        glow.SetActive(false);
        GameObject laserFire = Instantiate(laserGOl, eyeCore.transform.position, Quaternion.identity);
        // Parenting keeps the beam attached to the eye if the boss moves.
        laserFire.transform.parent = eyeCore.transform;
    }
    void eyeLaserR()
    {
        glow.SetActive(false);
        GameObject laserFire = Instantiate(laserGOr, eyeCore.transform.position, Quaternion.identity);
        laserFire.transform.parent = eyeCore.transform;
    }
    void refreshLaser()
    {
        canLaser = true;
    }
}
