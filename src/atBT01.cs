/*
 * Drives a boss that launches wing attacks and gives timed orders to a spawned sentry formation.
 * Start instantiates the sentry array, then gathers every sentry in the scene and keeps the first
 * one's follower speed as a baseline. Each physics tick with a round open rolls for wing A, wing B
 * or an order; an order picks one of three at random and, if available, lights a glow, waits
 * warnTime, then makes sentries fire. glowing blocks new order picks until glowOff runs
 * glowOffTime after the order fires.
 */
using UnityEngine;

public class atBT01 : atFighter {
    public GameObject wingAGO;
    public GameObject wingBGO;
    public GameObject glow1, glow2, glow3, warning;
    public GameObject wingPod1, wingPod2;
    public GameObject baseWingA, baseWingB;
    public GameObject warnPod;
    public GameObject sentryArray;

    public float cd1; //wingA
    public float cd2; //wingB
    public float cd3; //order;
    public float cd4; //orderB
    public float cd5; //orderC
    public float attackRate2;
    public float attackRate3;
    public float attackRate4;
    public float attackRate5;
    public float warnTime;
    public float glowOffTime;
    public float spreadThreshold;
    public float trackerThreshold;
    public int warnSnd;

    private sentry[] sentries;
    /// <summary>
    /// Baseline copied from the first sentry; restoreMovement writes it back to every sentry after
    /// orderB freezes them.
    /// </summary>
    private float sentrySpeed;
    private bool getNextAttack;
    private bool attack1, attack2, attack3;
    private bool canWingA, canWingB, canOrderA, canOrderB, canOrderC;
    /// <summary>
    /// Set by each order warning and cleared only by glowOff; the order roll needs it false.
    /// </summary>
    public bool glowing;
    private MusicManager musicManager;

    void Start () {
        getNextAttack = true;
        canWingA = true;
        canWingB = true;
        canOrderA = true;
        canOrderB = true;
        canOrderC = true;
        glowing = false;
        musicManager = FindObjectOfType<MusicManager>();
        Instantiate(sentryArray, new Vector2(10, 7), Quaternion.identity);
        findSentries();
    }
	
	void FixedUpdate () {
        if (getNextAttack)
        {
            if (Random.value <= 0.15f && canWingA) {
                attack1 = true;
                attack2 = attack3 = false;
                getNextAttack = false;
                cooldown(cd1);
            }

            if (Random.value <= 0.15f && canWingB)
            {
                attack1 = false;
                attack2 = true;
                attack3 = false;
                getNextAttack = false;
                cooldown(cd2);
            }

            // Every roll can succeed in the same tick. A later success clears the earlier attack
            // flags and replaces the queued cooldown.
            if (Random.value <= 0.9f && !glowing)
            {
                attack1 = attack2 = false;
                attack3 = true;
                getNextAttack = false;
                cooldown(cd3);
            }
        }

        if (attack1) { //wingAttack;
            wingAttack(1);
            attack1 = false;
        }

        if (attack2) { //wingAttack;
            wingAttack(2);
            attack2 = false;
        }

        if(attack3) { //generalWarn;
            generalWarn();
            attack3 = false;
        }
	}

    private void findSentries() {
        // Runs right after the array is instantiated so its sentries are found; sentries[0] needs
        // at least one sentry in the scene.
        sentries = FindObjectsOfType<sentry>();
        sentrySpeed = sentries[0].GetComponent<WaypointFollower>().speed;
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

    private void wingAttack(int mode) {
        GameObject temp = Instantiate(warning, warnPod.transform.position, Quaternion.identity);
        // worldPositionStays keeps the warning where it spawned while it then follows the pod.
        temp.transform.SetParent(warnPod.transform, true);
        if (mode == 1) {
            canWingA = false;
            // Wing A is flipped 180 degrees around Y; wing B spawns unrotated.
            Instantiate(wingAGO, wingPod1.transform.position, Quaternion.Euler(0f, 180, 0f));
            Invoke("refreshWingAttackA", cd1);
            // Alpha 0 hides the base wing while its launched copy is out; wingRestore makes it
            // opaque again.
            baseWingA.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0);
        }
        else {
            canWingB = false;
            Instantiate(wingBGO, wingPod2.transform.position, Quaternion.identity);
            Invoke("refreshWingAttackB", cd2);
            baseWingB.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0);
        }
    }
    private void refreshWingAttackA()
    {
        canWingA = true;
    }
    private void refreshWingAttackB()
    {
        canWingB = true;
    }

    private void generalWarn()
    {
        // Integer Range gives 0, 1 or 2. If the drawn order is still on its cooldown nothing fires
        // and glowing stays false, though the round cooldown cd3 still runs.
        switch (Random.Range(0, 3)) {
            case 0:
                if (canOrderA) warnOrderA();
                break;
            case 1:
                if (canOrderB) warnOrderB(); 
                break;
            case 2:
                if (canOrderC) warnOrderC(); 
                break;
        }
    }

    private void warnOrderA() {
        canOrderA = false;
        glowing = true;
        glow1.SetActive(true);
        Invoke("orderA", warnTime);
        // The refresh timer starts at the warning, so cd3 counts warnTime too; orders B and C time
        // theirs the same way.
        Invoke("refreshOrderA", cd3);
    }

    private void orderA() {
        glow1.SetActive(false);
        foreach(sentry temp in sentries) {
            // Only sentries at or above spreadThreshold fire: with a threshold of 2, a sentry at y
            // 3 fires and one at y 1 does not.
            if(temp.transform.position.y >= spreadThreshold) temp.spread();
        }
        Invoke("glowOff", glowOffTime);
    }

    private void refreshOrderA() {
        canOrderA = true;
    }

    private void warnOrderB() {
        canOrderB = false;
        glowing = true;
        glow2.SetActive(true);
        Invoke("orderB", warnTime);
        Invoke("refreshOrderB", cd4);
    }

    private void orderB() {
        glow2.SetActive(false);
        foreach (sentry temp in sentries) {
            // Every sentry stops before firing; the stop lasts the laser prefab's timedLife
            // lifeTime, read from the first sentry.
            temp.GetComponent<WaypointFollower>().speed = 0;
            temp.laser();
        }
        Invoke("glowOff", glowOffTime);
        Invoke("restoreMovement", sentries[0].laserGO.GetComponent<timedLife>().lifeTime);
    }

    private void refreshOrderB() {
        canOrderB = true;
    }

    private void restoreMovement() {
        foreach (sentry temp in sentries) {
            temp.gameObject.GetComponent<WaypointFollower>().speed = sentrySpeed;
        }
    }

    private void warnOrderC() {
        canOrderC = false;
        glowing = true;
        glow3.SetActive(true);
        Invoke("orderC", warnTime);
        Invoke("refreshOrderC", cd5);
    }

    private void orderC() {
        glow3.SetActive(false);
        foreach (sentry temp in sentries) {
            // Same height filter as orderA, using trackerThreshold.
            if (temp.transform.position.y >= trackerThreshold) temp.tracker();
        }
        Invoke("glowOff", glowOffTime);
    }

    private void refreshOrderC() {
        canOrderC = true;
    }
    private void glowOff() {
        glowing = false;
    }
}
