/*
 * Runs this boss's attack choice on each physics tick: while a round is open it rolls for a
 * missile tracker, side throwers, main thrower or insect drop, sets one attack flag and schedules
 * the next round through cooldown. The tracker flag stays set and fires at random ticks until
 * another pick clears it; the other three run once. Thrower attacks go warn, fire, then switch off
 * through chained Invoke timers, and isFiring blocks every roll in between. canSide and canMain
 * are cleared together, so one thrower cycle runs at a time until refreshSide or refreshMain sets
 * both back.
 */
using UnityEngine;

public class atBR01 : atFighter {

    public GameObject insectGO;
    public GameObject insectHeight;
    public GameObject sideThrowersGO;
    public GameObject mainThrowerGO;
    public GameObject trackerGO;
    public GameObject shieldGO;
    public GameObject warning;
    public GameObject glowSide;
    public GameObject glowMain;
    public GameObject[] mslePods;

    public float cd1; //tracker
    public float cd2; //sideThrower
    public float cd3; //mainThrower
    public float cd4; //insect
    public float attackRate2;
    public float attackRate3;
    public float attackRate4;
    public float warnSideTime;
    public float warnMainTime;
    public float sideDuration;
    public float mainDuration;
    public float shieldDelay;
    public float sideFireSpeed;
    public int warnSnd;
    public int shieldSnd;

    /// <summary>
    /// Speed read from horizontalMove at Start; turnOffSide writes it back after the side throwers
    /// changed it to sideFireSpeed.
    /// </summary>
    private float originalSpeed;
    private int rdm;
    private bool getNextAttack;
    private bool attack1, attack2, attack3, attack4;
    private bool canSide, canMain, canInsect;
    /// <summary>
    /// True from a thrower warning until its turnOff timer runs; every roll in FixedUpdate needs it
    /// false.
    /// </summary>
    private bool isFiring;
    private MusicManager musicManager;
    void Start () {
        getNextAttack = true;
        canSide = true;
        canMain = true;
        canInsect = true;
        musicManager = FindObjectOfType<MusicManager>();
        originalSpeed = GetComponent<horizontalMove>().speed;
    }

    void FixedUpdate()
    {
        // All four rolls run in the same tick, so a later success overrides an earlier one, and
        // its cooldown Invoke replaces the earlier one, so picking reopens after the chosen
        // attack's cooldown.
        if (getNextAttack)
        {
            if (Random.value <= 0.9f && !isFiring) { //tracker
                attack1 = true;
                attack2 = attack3 = attack4 = false;
                getNextAttack = false;
                cooldown(cd1);
            }
            if (Random.value <= 0.45f && canSide && !isFiring) { //sideThrowers
                // Clearing canMain keeps the mainThrower roll below from taking over this tick;
                // only refreshSide and refreshMain set it true again.
                canMain = false;
                attack1 = attack3 = attack4 = false;
                attack2 = true;
                getNextAttack = false;
                cooldown(cd2);
            }
            if (Random.value <= 0.45f && canMain && !isFiring) { //mainThrower
                canSide = false;
                attack1 = attack2 = attack4 = false;
                attack3 = true;
                getNextAttack = false;
                cooldown(cd3);
            }
            if (Random.value <= 0.5f && canInsect && !isFiring) { //insect
                attack1 = attack2 = attack3 = attack4 = false;
                attack4 = true;
                getNextAttack = false;
                cooldown(cd4);
            }
        }

        if (attack1) { // tracker
            // Chance per tick from the inherited attackRate: with attackRate 2 and a 0.02 s
            // physics step, temprate is 0.04, about one missile every 25 ticks while the flag
            // stays set.
            float temprate = attackRate * Time.deltaTime;
            if (Random.value < temprate)
            {
                trackerAttack();
            }
        }

        if (attack2) { // sideThrowers
            warnSideThrowers();
            attack2 = false;
        }

        if (attack3) { //mainThrowers
            warnMainThrower();
            attack3 = false;
        }

        if (attack4) { //insect
            insectAttack();
            attack4 = false;
        }
    }

    private void cooldown(float cd)
    {
        // Shared by all four attacks; dropping the pending call means each new call restarts the
        // wait from now.
        CancelInvoke("beginNextRdmRound");
        Invoke("beginNextRdmRound", cd);
    }
    private void beginNextRdmRound()
    {
        getNextAttack = true;
    }

    private void trackerAttack() //tracker
    {
        // Integer Range excludes the upper bound, so the index is 0 to 5 and mslePods needs at
        // least six entries.
        rdm = Random.Range(0, 6);
        Instantiate(trackerGO, new Vector2(mslePods[rdm].transform.position.x, mslePods[rdm].transform.position.y), Quaternion.identity);
    }

    private void warnSideThrowers()
    {
        canSide = false;
        isFiring = true;
        glowSide.SetActive(true);
        // The warning always appears at world point (10, 20), not relative to the boss.
        Instantiate(warning, new Vector2(10, 20), Quaternion.identity);
        GetComponent<horizontalMove>().speed = sideFireSpeed;
        Invoke("sideThrowers", warnSideTime);
    }

    private void sideThrowers()//sidethrowers;
    {
        glowSide.SetActive(false);
        // All three timers start when firing begins: refreshSide after cd2 reopens both throwers,
        // turnOffSide after sideDuration ends firing, and setShield after shieldDelay raises the
        // shield, which only turnOffSide lowers.
        Invoke("refreshSide", cd2);
        Invoke("turnOffSide", sideDuration);
        Invoke("setShield", shieldDelay);
        GetComponent<horizontalMove>().hasBasicMove = false;
        sideThrowersGO.SetActive(true);
    }

    private void refreshSide() 
    {
        canSide = true;
        canMain = true;
    } 

    private void turnOffSide()
    {
        GetComponent<horizontalMove>().hasBasicMove = true;
        GetComponent<horizontalMove>().speed = originalSpeed;
        sideThrowersGO.SetActive(false);
        shieldGO.SetActive(false);
        isFiring = false;
    }

    public void warnMainThrower()
    {
        canMain = false;
        isFiring = true;
        glowMain.SetActive(true);
        Instantiate(warning, new Vector2(10, 20), Quaternion.identity);
        Invoke("mainThrower", warnMainTime);
        return;
    }

    public void mainThrower()//mainthrower;
    {
        glowMain.SetActive(false);
        // Movement is left alone here; refreshMain after cd3 reopens both throwers and turnOffMain
        // after mainDuration clears isFiring.
        Invoke("refreshMain", cd3);
        Invoke("turnOffMain", mainDuration);
        mainThrowerGO.SetActive(true);
        return;
    }
    private void refreshMain()
    {
        canMain = true;
        canSide = true;
    }

    private void turnOffMain()
    {
        mainThrowerGO.SetActive(false);
        isFiring = false;
    }

    private void insectAttack()//insectAttack;
    {
        // Blocks the insect roll for cd4, the same delay the round cooldown used when this attack
        // was picked.
        canInsect = false;
        Invoke("refreshInsect", cd4);
        // Any x between the shared play-area bounds; the y comes from the insectHeight marker, and
        // the insect falls at its own projectile speed.
        float rdmX = Random.Range(globalVars.Instance.minX, globalVars.Instance.maxX);
        var ref_insect = Instantiate(insectGO, new Vector2(rdmX, insectHeight.transform.position.y), Quaternion.identity);
        ref_insect.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -ref_insect.GetComponent<enemyProjectile>().speed);
    }

    private void refreshInsect()
    {
        canInsect = true;
    }

    private void setShield()
    {
        shieldGO.SetActive(true);
        musicManager.playSE("SFX", shieldSnd);
    }
}
