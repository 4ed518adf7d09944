/*
 * Chooses and runs this boss's attacks on the physics tick. Once picked, the blade, uShot and
 * charge flags run their attack once and clear, while the laser flag stays set and fires mirrored
 * pairs at a random rate until a later pick clears it. Blades, uShot and charge also block their
 * own rolls for their cooldowns. A charge warns, then after warnTime stops horizontal movement and
 * activates one of two charge objects.
 */
using UnityEngine;

/// <summary>
/// Boss that picks blades, paired lasers, a weaving uShot or a charge. Rolls happen in order and a
/// later success replaces an earlier one; each success replaces the cooldown.
/// </summary>
public class atBS01 : atFighter {
    public GameObject bladeGO;
    public GameObject laserGO;
    public GameObject uShotGO;
    public GameObject warning;
    public GameObject glow;
    public GameObject blade1Pod;
    public GameObject blade2Pod;
    public GameObject laser1Pod;
    public GameObject laser2Pod;
    public GameObject wallGO;
    public GameObject chargeL;
    public GameObject chargeR;
    public GameObject windSwooshGO;
    public float cd1; //blade
    public float cd2; //laser
    public float cd3; //uShot
    public float cd4; //charge
    public float attackRate2;
    public float attackRate3;
    public float attackRate4;
    public float warnTime;
    public int warnSnd;
    public int maxBlades;

    private bool getNextAttack;
    private bool attack1, attack2, attack3, attack4;
    private bool canBlade, canLaser, canUShot, canCharge;
    private MusicManager musicManager;
    void Start () {
        getNextAttack = true;
        canBlade = true;
        canUShot = true;
        canCharge = true;
        musicManager = FindObjectOfType<MusicManager>();
        Instantiate(wallGO, new Vector2(0, 0), Quaternion.identity);
    }

    void FixedUpdate()
    {
        if (getNextAttack)
        {
            // Blades are also capped by the live fireBall count: with maxBlades 3 and three in the
            // scene the roll fails. The scan runs only when the first two conditions pass.
            if(Random.value <= 0.6f && canBlade && FindObjectsOfType(typeof(fireBall)).Length < maxBlades){ //fireBall
                attack1 = true;
                attack2 = attack3 = attack4 = false;
                getNextAttack = false;
                cooldown(cd1);
            }
            // The laser roll has no availability flag, so it can win any round.
            if(Random.value <= 0.6f) { //laser
                attack1 = attack3 = attack4 = false;
                attack2 = true;
                getNextAttack = false;
                cooldown(cd2);
            }
            if(Random.value <= 0.6f && canUShot) { //uShot
                attack1 = attack2 = attack4 = false;
                attack3 = true;
                getNextAttack = false;
                cooldown(cd3);
            }
            if (Random.value <= 0.3f && canCharge) { //charge
                attack1 = attack2 = attack3 = false;
                attack4 = true;
                getNextAttack = false;
                cooldown(cd4);
            }
        }

        if (attack1) { //blade
            bladeAttack();
            attack1 = false;
        }

        if (attack2) { //laser
            // Chance of a laser pair per tick: attackRate2 1.5 with a 0.02 s step gives 0.03.
            float temprate = attackRate2 * Time.deltaTime;
            if (Random.value < temprate)
            {
                laserAttack();
            }
        }

        if (attack3) { //uShot
            uShotAttack();
            attack3 = false;
        }
        if (attack4) { //charge
            warnCharge();
            canCharge = false;
            attack4 = false;
        }
    }

    private void cooldown(float cd)
    {
        CancelInvoke("beginNextRdmRound");
        Invoke("beginNextRdmRound", cd);
    }
    private void beginNextRdmRound()
    {
        getNextAttack = true;
    }

    private void bladeAttack()
    {
        canBlade = false;
        // The block lasts cd1 from the attack, matching the round cooldown set when blades were
        // picked.
        Invoke("refreshBlade", cd1);
        // Even split between pods: pod 1 sends the blade right at 10, pod 2 left at -10, both
        // falling at the projectile's own speed.
        if (Random.value <= 0.5f)
        {
            var ref_blade = Instantiate(bladeGO, blade1Pod.transform.position, Quaternion.identity);
            ref_blade.GetComponent<Rigidbody2D>().velocity = new Vector3(10, -ref_blade.GetComponent<enemyProjectile>().speed, 0);
        }
        else
        {
            var ref_blade = Instantiate(bladeGO, blade2Pod.transform.position, Quaternion.identity);
            ref_blade.GetComponent<Rigidbody2D>().velocity = new Vector3(-10, -ref_blade.GetComponent<enemyProjectile>().speed, 0);
        }
    }

    private void refreshBlade()
    {
        canBlade = true;
    }

    private void laserAttack()
    {
        // The pair is mirrored, rotated +45 and -45 degrees with sideways speeds 6 and -6.
        var laser1 = Instantiate(laserGO, laser1Pod.transform.position, Quaternion.Euler(0, 0, 45));
        laser1.GetComponent<Rigidbody2D>().velocity = new Vector3(6, -laser1.GetComponent<enemyProjectile>().speed, 0);
        var laser2 = Instantiate(laserGO, laser2Pod.transform.position, Quaternion.Euler(0, 0, -45));
        laser2.GetComponent<Rigidbody2D>().velocity = new Vector3(-6, -laser2.GetComponent<enemyProjectile>().speed, 0);
    }

    private void uShotAttack()
    {
        canUShot = false;
        Invoke("refreshUShot", cd3);
        var ref_uShot = Instantiate(uShotGO, transform.position, Quaternion.identity);
        ref_uShot.GetComponent<Rigidbody2D>().velocity = new Vector3(0, -ref_uShot.GetComponent<enemyProjectile>().speed, 0);
    }

    private void refreshUShot()
    {
        canUShot = true;
    }

    private void warnCharge()
    {
        canCharge = false;
        glow.SetActive(true);
        // refreshCharge is timed from the warning, so the cd4 wait includes warnTime.
        Invoke("refreshCharge", cd4);
        Instantiate(warning, new Vector2(10, 20), Quaternion.identity);
        Invoke("charge", warnTime);
    }

    private void charge()
    {
        glow.SetActive(false);
        // Movement stays off until canMove is set back; spcWaypointFollow does so for its parent
        // at the end of its route.
        GetComponent<horizontalMove>().canMove = false;
        // Below 0.5 takes the left charge object, otherwise the right; the wind swoosh is shown
        // either way.
        if(Random.value < 0.5f)
        {
            chargeL.SetActive(true);
            windSwooshGO.SetActive(true);
        }
        else
        {
            chargeR.SetActive(true);
            windSwooshGO.SetActive(true);
        }
    }

    private void refreshCharge()
    {
        canCharge = true;
    }
}
