/*
 * Runs a boss that launches two bouncing orbs in Awake, then each round randomly picks one of four
 * attacks: a timed laser, a stream of spread shots, trackers from the orbs or a blast on the orbs.
 * FixedUpdate rolls candidates while getNextAttack is set, starts the chosen attack through the
 * attackN flags, and cooldown schedules the next round. The laser, tracker and blast attacks each
 * have a can flag cleared when they start and restored by their own Invoke, so they cannot be
 * picked again until that cooldown ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class atBX01 : atFighter {
    public GameObject lasersGO;
    public GameObject spreadGO;
    public GameObject warningGO;
    public GameObject glowGO;
    public GameObject orbGO;
    public GameObject trackerGO;
    public GameObject walls;
    public GameObject blastGO;
    public GameObject beams;
    public GameObject[] spreadPnts;
    public float cd1;
    public float cd2;
    public float cd3;
    public float cd4;
    public float cd5;
    public float attackRate2;
    public float attackRate3;
    public float attackRate4;
    public float attackRate5;
    public float lasersDuration;
    public float laserWarnTime;
    public float extentDuration;
    public float blastWarn;
    public int blastSnd;

    /// <summary>
    /// Half the orb's rendered width and height, so checkPosition keeps the whole sprite inside the
    /// play area.
    /// </summary>
    float orbXPadding;
    float orbYPadding;
    int rdm1;
    int rdm2;
    bool getNextAttack;
    bool attack1;
    bool attack2;
    bool attack3;
    bool attack4;
    bool attack5;
    bool canLaser;
    bool canTrack;
    bool canExtent;
    bool canBlast;
    bool maintainSpeed;
    /// <summary>
    /// Every XOrb in the scene when the boss awoke, not only the two it created.
    /// </summary>
    XOrb[] XOrbs;
    MusicManager musicManager;

    void Awake() {
        generateOrbs();
    }

    void Start() {
        getNextAttack = true;
        canLaser = true;
        canTrack = true;
        canExtent = true;
        canBlast = true;
        musicManager = FindObjectOfType<MusicManager>();
        Invoke("disableBeams", 0.1f);
    }


    #region csAwake
    void generateOrbs() {
        GameObject orb1 = Instantiate(orbGO, new Vector2(transform.position.x - 1f, transform.position.y), Quaternion.identity);
        GameObject orb2 = Instantiate(orbGO, new Vector2(transform.position.x + 1f, transform.position.y), Quaternion.identity);
        // Orbs leave diagonally outward and downward; checkSpeed later resets them to 5 across and
        // 8 up or down.
        orb1.GetComponent<Rigidbody2D>().velocity = new Vector3(-5f, -orb1.GetComponent<XOrb>().speed, 0);
        orb2.GetComponent<Rigidbody2D>().velocity = new Vector3(5f, -orb2.GetComponent<XOrb>().speed, 0);
        Instantiate(walls, new Vector2(0f, 0f), Quaternion.identity);
        // XOrbs[0] below requires at least one XOrb to be found, which the two instantiations
        // above provide when the orb prefab carries the component.
        XOrbs = FindObjectsOfType<XOrb>();
        orbXPadding = XOrbs[0].GetComponent<Renderer>().bounds.size.x / 2;
        orbYPadding = XOrbs[0].GetComponent<Renderer>().bounds.size.y / 2;
        maintainSpeed = true;
    }
    #endregion

    #region csStart
    void disableBeams() {
        beams.SetActive(false);
    }
    #endregion

    #region csUpdate
    /// <summary>
    /// Roll order matters: every roll that passes overwrites the attack flags and calls cooldown,
    /// which cancels the previous schedule, so the last passing candidate runs and its cooldown
    /// sets the round length. For example, if the laser and blast rolls both pass, only the blast
    /// starts and the next round comes cd5 later.
    /// </summary>
    void FixedUpdate() {
        #region selecting attack
        /****************************
        Select attack of the round
        ****************************/
        if (getNextAttack) {

            // laser
            if (Random.value <= 0.4f && canLaser) {
                attack1 = true;
                attack2 = false;
                attack3 = false;
                attack4 = false;
                attack5 = false;
                getNextAttack = false;
                cooldown(cd1);
            }

            // spread
            if (Random.value <= 0.6f) {
                attack1 = false;
                attack2 = true;
                attack3 = false;
                attack4 = false;
                attack5 = false;
                getNextAttack = false;
                cooldown(cd2);
            }

            // trackers
            if (Random.value <= 0.5f && canTrack) {
                attack1 = false;
                attack2 = false;
                attack3 = true;
                attack4 = false;
                attack5 = false;
                getNextAttack = false;
                cooldown(cd3);
            }

            // blast
            if (Random.value <= 0.9f && canBlast) {
                attack1 = false;
                attack2 = false;
                attack3 = false;
                attack4 = false;
                attack5 = true;
                getNextAttack = false;
                cooldown(cd5);
            }

            // orb movement and position checking
            if (maintainSpeed) {
                checkSpeed();
                checkPosition();
            }
        }

        #endregion

        #region selecting attacks
        /****************************
        Start attacks if selected
        ****************************/

        // laser
        if (attack1) {
            warnLasers();
            attack1 = false;
        }

        // spread
        if (attack2) {
            // The spread flag stays set until another attack is picked, and each step fires with
            // probability deltaTime times attackRate2; with a rate of 2 and a 0.02 s step that is
            // 0.04 per step, about two shots a second.
            float thisRate = Time.deltaTime * attackRate2;
            if (Random.value < thisRate) {
                spreadAttack();
            }
        }

        // trackers
        if (attack3) {
            orderTracker();
            attack3 = false;
        }

        // extents
        if (attack4) {

            attack4 = false;
        }

        // blast
        if (attack5) {
            warnBlast();
            attack5 = false;
        }
        #endregion
    }
    #endregion

    #region basic methods
    /// <summary>
    /// Keeps at most one pending beginNextRdmRound, so the round ends cd seconds after the latest
    /// call.
    /// </summary>
    void cooldown(float cd) {
        CancelInvoke("beginNextRdmRound");
        Invoke("beginNextRdmRound", cd);
    }

    void beginNextRdmRound() {
        getNextAttack = true;
    }

    void checkSpeed() {
        foreach (XOrb item in XOrbs) {
            // Snaps each orb to 5 across and 8 vertically while keeping the signs of its
            // direction, so (-3, 10) becomes (-5, 8). A zero x counts as negative and a zero y as
            // positive, because the earlier branches match them first.
            if (item.GetComponent<Rigidbody2D>().velocity.x <= 0 && item.GetComponent<Rigidbody2D>().velocity.y >= 0) {
                item.GetComponent<Rigidbody2D>().velocity = new Vector2(-5f, 8f);
            }
            else if (item.GetComponent<Rigidbody2D>().velocity.x <= 0 && item.GetComponent<Rigidbody2D>().velocity.y <= 0) {
                item.GetComponent<Rigidbody2D>().velocity = new Vector2(-5f, -8f);
            }
            else if (item.GetComponent<Rigidbody2D>().velocity.x >= 0 && item.GetComponent<Rigidbody2D>().velocity.y >= 0) {
                item.GetComponent<Rigidbody2D>().velocity = new Vector2(5f, 8f);
            }
            else if (item.GetComponent<Rigidbody2D>().velocity.x >= 0 && item.GetComponent<Rigidbody2D>().velocity.y <= 0) {
                item.GetComponent<Rigidbody2D>().velocity = new Vector2(5f, -8f);
            }
        }
    }

    void checkPosition() {
        foreach (XOrb item in XOrbs) {
            // Clamps each orb into the globalVars bounds shrunk by its padding; with maxX 20 and
            // padding 0.5, x = 20.3 becomes 19.5.
            if (item.transform.position.x > (globalVars.Instance.maxX - orbXPadding))
                item.transform.position = new Vector2((globalVars.Instance.maxX - orbXPadding), item.transform.position.y);

            if (item.transform.position.x < (globalVars.Instance.minX + orbXPadding))
                item.transform.position = new Vector2((globalVars.Instance.minX + orbXPadding), item.transform.position.y);

            if (item.transform.position.y > (globalVars.Instance.maxY - orbYPadding))
                item.transform.position = new Vector2(item.transform.position.x, (globalVars.Instance.maxY - orbYPadding));

            if (item.transform.position.y < (globalVars.Instance.minY + orbYPadding))
                item.transform.position = new Vector2(item.transform.position.x, (globalVars.Instance.minY + orbYPadding));
        }
    }

    #endregion

    #region attack1 - laser
    void warnLasers() {
        canLaser = false;
        glowGO.SetActive(true);
        // The laser becomes available again cd1 seconds after the warning, however long the lasers
        // stay on.
        Invoke("refreshLasers", cd1);
        Instantiate(warningGO, new Vector2(10, 18), Quaternion.identity);
        // Rotation stays disabled from the warning until disableLasers, laserWarnTime plus
        // lasersDuration later.
        GetComponent<Rotation>().enabled = false;
        Invoke("laserAttack", laserWarnTime);
    }

    void laserAttack() {
        glowGO.SetActive(false);
        Invoke("disableLasers", lasersDuration);
        lasersGO.SetActive(true);
    }

    void refreshLasers() {
        canLaser = true;
    }

    void disableLasers() {
        lasersGO.SetActive(false);
        GetComponent<Rotation>().enabled = true;
    }
    #endregion

    #region attack2 - spread
    void spreadAttack() {
        float[] dirs = new float[] { -6f, -3f, 0f, 3f, 6f };
        // Picks a spawn point and one of five horizontal speeds at random; vertical speed is the
        // projectile's own speed, downward.
        rdm1 = Random.Range(0, spreadPnts.Length);
        rdm2 = Random.Range(0, dirs.Length);
        GameObject shot = Instantiate(spreadGO, new Vector2(spreadPnts[rdm1].transform.position.x, spreadPnts[rdm1].transform.position.y), Quaternion.identity);
        shot.GetComponent<Rigidbody2D>().velocity = new Vector3(dirs[rdm2], -shot.GetComponent<enemyProjectile>().speed, 0);
    }
    #endregion

    #region attack3 - trackers
    /// <summary>
    /// Spawns one tracker at each orb's current position and blocks this attack for cd3 seconds.
    /// </summary>
    void orderTracker() {
        canTrack = false;
        Invoke("refreshTracker", cd3);
        foreach (XOrb item in XOrbs) {
            Instantiate(trackerGO, item.gameObject.transform.position, Quaternion.identity);
        }
    }

    void refreshTracker() {
        canTrack = true;
    }
    #endregion

    #region attack4 - extents
    /// <summary>
    /// Shows each orb's extent object for extentDuration seconds and blocks itself for cd4.
    /// </summary>
    void orderExtent() {
        canExtent = false;
        Invoke("refreshExtent", cd4);
        Invoke("disableExtent", extentDuration);
        foreach (XOrb item in XOrbs) {
            item.GetComponent<XOrb>().extentGO.SetActive(true);
        }
    }

    void refreshExtent() {
        canExtent = true;
    }

    void disableExtent() {
        foreach (XOrb item in XOrbs) {
            item.GetComponent<XOrb>().extentGO.SetActive(false);
        }
    }
    #endregion

    #region attack5 - blast
    void warnBlast() {
        canBlast = false;
        Invoke("refreshBlast", cd5);
        musicManager.playSE("SFX", blastSnd);
        foreach (XOrb item in XOrbs) {
            item.GetComponent<XOrb>().glowGO.SetActive(true);
        }
        // Orbs glow for blastWarn seconds before the blast appears.
        Invoke("orderBlast", blastWarn);
    }

    void orderBlast() {
        foreach (XOrb item in XOrbs) {
            item.GetComponent<XOrb>().glowGO.SetActive(false);
        }
        foreach (XOrb item in XOrbs) {
            GameObject thisBlast = Instantiate(blastGO, item.transform.position, Quaternion.identity);
            // Parented to the orb so the blast moves with it.
            thisBlast.transform.parent = item.transform;
        }
    }

    void refreshBlast() {
        canBlast = true;
    }

    #endregion

}
