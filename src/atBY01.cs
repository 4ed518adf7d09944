/*
 * Runs a boss that each round randomly picks one of three attacks: a fan of thirteen balls, a
 * laser sweep toward a random side, or trackers followed by homing shots. FixedUpdate rolls while
 * getNextAttack is set, the attackN flags start the pick, and cooldown schedules the next round;
 * each attack's can flag blocks repeats until its own Invoke restores it. It also spawns the red
 * and blue orbs at start, and when OrbDisablerR or OrbDisablerB reports one gone, buildRedOrb or
 * buildBlueOrb waits cd4 before a selection step recreates it.
 */
using UnityEngine;
using UnityEngine.UI;

public class atBY01 : atFighter {
    public GameObject gBallGO;
    public GameObject laserHolderGO;
    public GameObject redOrbGO;
    public GameObject blueOrbGO;
    public GameObject trackerGO;
    public GameObject hommingGO;
    public GameObject basicWarnGO;
    public GameObject warningGO;
    public GameObject gBallPnt;
    public GameObject redPnt;
    public GameObject bluePnt;
    public GameObject rShPnt;
    public GameObject bShPnt;
    public GameObject rShoulder;
    public GameObject bShoulder;
    public GameObject glow;
    public float cd1;
    public float cd2;
    public float cd3;
    public float cd4;
    public float attackRate2;
    public float attackRate3;
    public float attackRate4;
    public float gBallWarnTime;
    public float laserWarnTime;
    public float hommingDelay;
    public int gBallSnd;

    float maxHP;
    bool getNextAttack;
    bool attack1;
    bool attack2;
    bool attack3;
    bool canGBall;
    bool canLaser;
    bool canTrack;
    bool sweepRight;
    bool canRedOrb;
    bool canBlueOrb;
    MusicManager musicManager;

    // Use this for initialization
    void Start () {
        getNextAttack = true;
        canGBall = true;
        canLaser = true;
        canTrack = true;
        musicManager = FindObjectOfType<MusicManager>();
        maxHP = GetComponent<enHealth>().health;
        callOrbR();
        callOrbB();
	}

    #region csUpdate
    /// <summary>
    /// Each passing roll overwrites the flags and restarts the round timer, so the last passing
    /// candidate wins; with the laser and tracker rolls both passing, trackers run and the next
    /// round comes cd3 later.
    /// </summary>
    void FixedUpdate () {
        #region selecting attack
        /****************************
        Select attack of the round
        ****************************/
        if (getNextAttack) {

            // GBalls
            if (Random.value <= 0.4f && canGBall) {
                attack1 = true;
                attack2 = false;
                attack3 = false;
                getNextAttack = false;
                cooldown(cd1);
            }

            // Laser
            if (Random.value <= 0.4f && canLaser) {
                attack1 = false;
                attack2 = true;
                attack3 = false;
                getNextAttack = false;
                cooldown(cd2);
            }

            // Trackers
            if (Random.value <= 0.6f && canTrack) {
                attack1 = false;
                attack2 = false;
                attack3 = true;
                getNextAttack = false;
                cooldown(cd3);
            }

            // Orbs checking
            if (canRedOrb) {
                canRedOrb = false;
                callOrbR();
            }
            if (canBlueOrb) {
                canBlueOrb = false;
                callOrbB();
            }
        }

        #endregion

        #region selecting attacks
        /****************************
        Start attacks if selected
        ****************************/

        // GBalls
        if (attack1) {
            warnGBall();
            attack1 = false;
        }

        // Laser
        if (attack2) {
            warnLaser();
            attack2 = false;
        }

        // trackers
        if (attack3) {
            trackAttack();
            attack3 = false;
        }

        #endregion
    }
    #endregion

    #region basic methods
    /// <summary>
    /// Cancelling first leaves at most one pending round start.
    /// </summary>
    void cooldown(float cd) {
        CancelInvoke("beginNextRdmRound");
        Invoke("beginNextRdmRound", cd);
    }

    void beginNextRdmRound() {
        getNextAttack = true;
    }

    #endregion

    #region attack1 - GBalls
    void warnGBall() {
        canGBall = false;
        Invoke("refreshGBall", cd1);
        Invoke("gBallAttack", gBallWarnTime);
        musicManager.playSE("SFX", gBallSnd);
    }

    /// <summary>
    /// Thirteen shots share one spawn point and vertical speed, with horizontal speeds from -16.98
    /// to 16.98 in steps of 2.83.
    /// </summary>
    void gBallAttack() {
        float[] dirs = new float[] { -16.98f, -14.15f, -11.32f, -8.49f, -5.66f, -2.83f, 0f, 2.83f, 5.66f, 8.49f, 11.32f, 14.15f, 16.98f };
        foreach (float dir in dirs) {
            GameObject shot = Instantiate(gBallGO, gBallPnt.transform.position, Quaternion.identity);
            shot.GetComponent<Rigidbody2D>().velocity = new Vector3(dir, -shot.GetComponent<enemyProjectile>().speed, 0);
        }
    }

    void refreshGBall() {
        canGBall = true;
    }
    #endregion

    #region attack2 - laser
    void warnLaser() {
        canLaser = false;
        Invoke("refreshLaser", cd2);
        glow.SetActive(true);
        // The warning's x position, 18 or 2, matches the sweep direction stored for laserSweep,
        // which reads it laserWarnTime later.
        if(Random.value <= 0.5f) {
            Instantiate(warningGO, new Vector2(18, 10), Quaternion.identity);
            sweepRight = true;
        }
        else {
            Instantiate(warningGO, new Vector2(2, 10), Quaternion.identity);
            sweepRight = false;
        }
        Invoke("laserSweep", laserWarnTime);
    }

    void laserSweep() {
        // Activated before the search because FindObjectsOfType only returns active objects, so
        // lasers under an inactive holder would be missed.
        laserHolderGO.SetActive(true);
        glow.SetActive(false);
        laserRotation[] lasers = FindObjectsOfType<laserRotation>();
        if (sweepRight) {
            foreach (laserRotation item in lasers) {
                item.GetComponent<laserRotation>().clockWiseRotation = true;
            }
        }
        else {
            foreach (laserRotation item in lasers) {
                item.GetComponent<laserRotation>().clockWiseRotation = false;
            }
        }
    }

    void refreshLaser() {
        canLaser = true;
    }

    #endregion

    #region attack3 - trackers
    void trackAttack() {
        canTrack = false;
        Invoke("refreshTrack", cd3);

        // These two leave the shoulder points moving outward with positive vertical speed; the
        // homing shots follow hommingDelay seconds later at fixed points.
        GameObject track1 = Instantiate(trackerGO, rShPnt.transform.position, Quaternion.identity);
        track1.GetComponent<Rigidbody2D>().velocity = new Vector3(-5f, track1.GetComponent<enemyProjectile>().speed, 0);
        GameObject track2 = Instantiate(trackerGO, bShPnt.transform.position, Quaternion.identity);
        track2.GetComponent<Rigidbody2D>().velocity = new Vector3(5f, track2.GetComponent<enemyProjectile>().speed, 0);

        Invoke("deployRealTrackers", hommingDelay);
    }

    void deployRealTrackers() {
        Instantiate(hommingGO, new Vector2(3, 15), Quaternion.identity);
        Instantiate(hommingGO, new Vector2(17, 15), Quaternion.identity);
    }

    void refreshTrack() {
        canTrack = true;
    }
    #endregion

    #region support methods
    /// <summary>
    /// Also reactivates the shoulder that OrbDisablerR hides when the orb is lost.
    /// </summary>
    void callOrbR() {
        Instantiate(redOrbGO, redPnt.transform.position, Quaternion.identity);
        rShoulder.SetActive(true);
    }

    void callOrbB() {
        Instantiate(blueOrbGO, bluePnt.transform.position, Quaternion.identity);
        bShoulder.SetActive(true);
    }

    /// <summary>
    /// Called by OrbDisablerR; after cd4 seconds canRedOrb lets the next selection step spawn a new
    /// red orb and reactivate its shoulder.
    /// </summary>
    public void buildRedOrb() {
        Invoke("refreshRedOrb", cd4);
    }

    public void buildBlueOrb() {
        Invoke("refreshBlueOrb", cd4);
    }

    void refreshRedOrb() {
        canRedOrb = true;
    }

    void refreshBlueOrb() {
        canBlueOrb = true;
    }

    #endregion
}
