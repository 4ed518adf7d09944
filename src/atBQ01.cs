/*
 * Drives a boss with four attacks: straight-down beams and tracking missiles fired at per-step
 * rates, a warned zigzag volley, and a falling black hole. Picking uses the same open round,
 * CancelInvoke-then-Invoke cooldown and last-pass-wins order as the other bosses. Only the zigzag
 * and black hole have can-flags. Start records the health read from enHealth as the maximum, and
 * once health falls to half of it, the black hole cooldown is halved for the rest of the fight.
 */
using UnityEngine;

public class atBQ01 : atFighter {
    public GameObject beamGO;
    public GameObject trackerGO;
    public GameObject zigZagLGO;
    public GameObject zigZagRGO;
    public GameObject bHoleGO;

    public GameObject laserPod;
    public GameObject bHolePod;
    public GameObject warning;
    public GameObject glow;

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

    private bool getNextAttack;
    private bool attack1;
    private bool attack2;
    private bool attack3;
    private bool attack4;

    private bool canBHole;
    private bool canZigZag;
    /// <summary>
    /// Set once health first reaches half, so cd4 is halved only one time.
    /// </summary>
    private bool cdDivision;

    private float maxHealth;

    private MusicManager musicManager;

    void Start() {
        getNextAttack = true;
        canBHole = true;
        canZigZag = true;

        // Whatever health enHealth holds at Start counts as full health for the half-health check.
        maxHealth = GetComponent<enHealth>().health;
        musicManager = FindObjectOfType<MusicManager>();
    }

    void FixedUpdate() {
        if(getNextAttack) {
            if(Random.value <= 0.5f) {
                attack1 = true;

                attack2 = false;
                attack3 = false;
                attack4 = false;

                getNextAttack = false;

                cooldown(cd1);
            }
            // This check has no lock, so 75% of rounds pick the missile attack unless a later
            // check also passes.
            if(Random.value <= 0.75f) {
                attack2 = true;

                attack1 = false;
                attack3 = false;
                attack4 = false;

                getNextAttack = false;

                cooldown(cd2);
            }
            if(Random.value <= 0.5f && canZigZag) {
                attack3 = true;

                attack2 = false;
                attack1 = false;
                attack4 = false;

                getNextAttack = false;

                cooldown(cd3);
            }
            if(Random.value <= 0.5f && canBHole) {
                attack4 = true;

                attack2 = false;
                attack1 = false;
                attack3 = false;

                getNextAttack = false;

                cooldown(cd4);
            }
        }

        // The beam and missile picks stay set after firing and keep rolling each step until
        // another pick clears them.
        if(attack1) {
            float r = Time.deltaTime * attackRate;
            if(Random.value < r) { beamAttack(); }
        }
        if(attack2) {
            float r = Time.deltaTime * attackRate2;
            if(Random.value < r) { trackingMissile(); }
        }
        if(attack3) {
            warnZigZag();
            attack3 = false;
        }
        if(attack4) {
            blackHoleAttack();
            attack4 = false;
        }

        // Example: with maxHealth 100 and cd4 8, the first step at health 50 or less sets cd4 to
        // 4. Both the pick cooldown and the refreshBHole delay then use the new value.
        if(GetComponent<enHealth>().health <= maxHealth * 0.5f && !cdDivision) {
            cdDivision = true;
            cd4 /= 2f;
        }
    }

    void cooldown(float cd) {
        CancelInvoke("beginNextRdmRound");
        Invoke("beginNextRdmRound", cd);
    }

    void beginNextRdmRound() {
        getNextAttack = true;
    }

    void beamAttack() {
        GameObject beam = Instantiate(beamGO, this.transform.position, Quaternion.identity);
        beam.GetComponent<Rigidbody2D>().velocity = new Vector3(0f, -beam.GetComponent<enemyProjectile>().speed, 0f);
    }

    void trackingMissile() {
        Instantiate(trackerGO, this.transform.position, Quaternion.identity);
    }

    void warnZigZag() {
        canZigZag = false;

        glow.SetActive(true);

        // The zigzag fires warnTime seconds later, and canZigZag returns cd3 after it fires, so
        // the lock spans warnTime plus cd3.
        Invoke("zigZagAttack", warnTime);
        Instantiate(warning, new Vector2(10f, 20f), Quaternion.identity);
    }

    void zigZagAttack() {
        Invoke("refreshZigZag", cd3);

        glow.SetActive(false);

        // The left and right variants are equally likely and spawn at the black hole pod, not at
        // the laser pod.
        if(Random.value <= 0.5f) { Instantiate(zigZagLGO, bHolePod.transform.position, Quaternion.identity); }
        else { Instantiate(zigZagRGO, bHolePod.transform.position, Quaternion.identity); }
    }

    void refreshZigZag() {
        canZigZag = true;
    }

    public void blackHoleAttack() {
        canBHole = false;
        Invoke("refreshBHole", cd4);

        GameObject bHole = Instantiate(bHoleGO, bHolePod.transform.position, Quaternion.identity);
        bHole.GetComponent<Rigidbody2D>().velocity = new Vector3(0f, -bHole.GetComponent<enemyProjectile>().speed, 0f);
    }

    void refreshBHole() {
        canBHole = true;
    }
}
