/*
 * Drives a boss with four attacks picked in repeating random rounds. While getNextAttack is set,
 * FixedUpdate rolls for each attack in turn, keeps the latest roll that passes and calls cooldown,
 * whose delayed beginNextRdmRound reopens the selection. The laser starts once per selection. The
 * machine gun, chaser and side guns stay selected and fire by a per-step chance until a new round
 * replaces them. canLaser and canUseMGun are cleared by their attacks and restored by their own
 * delayed Invoke.
 */
using UnityEngine;

public class atBG01 : atFighter
{
    public GameObject twinBeamsGO;
    public GameObject mGunG0;
    public GameObject chaserMsleGO;
    public GameObject sGunG0;
    public GameObject warningGO;
    public GameObject[] mGunPods;
    public GameObject[] sGunPods;
    public float cd1;
    public float cd2;
    public float cd3;
    public float cd4;
    public float attackRate2;
    public float attackRate3;
    public float attackRate4;
    public float mGunCD;
    public float beamLife;
    public Vector2 target;
    public int warnSnd;
    public bool canUseMGun, canLaser;
    bool getNextAttack, attack1, attack2, attack3, attack4;
    MusicManager musicManager;
 
    // Use this for initialization
    void Start()
    {
        getNextAttack = true;
        canUseMGun = true;
        canLaser = true;

        target = FindObjectOfType<PlayerShip>().gameObject.transform.position;
        musicManager = FindObjectOfType<MusicManager>();
    }

    void FixedUpdate()
    {
        // The four rolls are independent, and a later pass overwrites an earlier one. With rolls
        // 0.1, 0.95, 0.5 and 0.3, the laser is set, the machine gun and chaser fail, and the side
        // guns win with cooldown(cd4) pending. If every roll fails, selection repeats on the next
        // step.
        if (getNextAttack)
        {
            if (Random.value <= 0.2f && canLaser)
            {
                attack1 = true;
                attack2 = false;
                attack3 = false;
                attack4 = false;
                getNextAttack = false;
                // The next selection opens cd1 seconds from now, unless a later roll this step
                // replaces the choice and its cooldown.
                cooldown(cd1);
            }
            if (Random.value <= 0.9f && canUseMGun)
            {
                attack1 = false;
                attack2 = true;
                attack3 = false;
                attack4 = false;
                getNextAttack = false;
                cooldown(cd2);
            }
            if (Random.value <= 0.25f)
            {
                attack1 = false;
                attack2 = false;
                attack3 = true;
                attack4 = false;
                getNextAttack = false;
                cooldown(cd3);
            }
            if (Random.value <= 0.75f)
            {
                attack1 = false;
                attack2 = false;
                attack3 = false;
                attack4 = true;
                getNextAttack = false;
                cooldown(cd4);
            }
        }

        // The laser flag is cleared right after twinLaser, so the laser starts once per selection.
        if (attack1)
        {
            twinLaser();
            attack1 = false;
        }
        if (attack2)
        {
            // In FixedUpdate, Time.deltaTime is the fixed step. With a 0.02 s step and a rate of
            // 5, the chance is 0.1 per step, about five shots a second.
            float atkChance = Time.deltaTime * attackRate3;
            if (Random.value < atkChance && canUseMGun)
            {
                machineGun();
            }

        }
        if (attack3)
        {
            float atkChance = Time.deltaTime * attackRate3;
            if (Random.value < atkChance)
            {
                chaserLaser();
            }
        }
        if (attack4)
        {
            float atkChance = Time.deltaTime * attackRate3;
            if (Random.value < atkChance)
            {
                sideGuns();
            }
        }
    }

    /// <summary>
    /// Every call replaces the pending beginNextRdmRound, so the chosen attack's cooldown alone
    /// reopens the selection.
    /// </summary>
    void cooldown(float cd)
    {
        CancelInvoke("beginNextRdmRound");
        Invoke("beginNextRdmRound", cd);
    }

    void beginNextRdmRound()
    {
        getNextAttack = true;
    }

    void twinLaser()
    {
        // canLaser returns after cd1. The beam appears 2 seconds later, so the warning shows
        // first.
        Invoke("rechargeLaser", cd1);
        Invoke("fireLaser", 2f);
        canLaser = false;

        GameObject currentWarning = Instantiate(warningGO, new Vector2(transform.position.x, transform.position.y + 1f), Quaternion.identity);
        currentWarning.transform.parent = gameObject.transform;
        // hasBasicMove stays true through the warning and the beam, and deactLaser resets it once
        // the beam has lasted beamLife seconds.
        GetComponent<horizontalMove>().hasBasicMove = true;
    }

    void fireLaser()
    {
        twinBeamsGO.SetActive(true);
        Invoke("deactLaser", beamLife);
    }

    void rechargeLaser()
    {
        canLaser = true;
    }

    void deactLaser()
    {
        twinBeamsGO.SetActive(false);
        GetComponent<horizontalMove>().hasBasicMove = false;
    }

    /// <summary>
    /// Each pod gets one bullet falling straight down at that bullet's own speed. Further volleys
    /// wait until restoreMGun runs cd2 seconds later.
    /// </summary>
    void machineGun()
    {
        canUseMGun = false;
        Invoke("restoreMGun", cd2);
        foreach (GameObject orig in mGunPods)
        {
            GameObject newBullet = Instantiate(mGunG0, orig.transform.position, Quaternion.identity);
            newBullet.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, -newBullet.GetComponent<enemyProjectile>().speed);
        }
    }

    void restoreMGun()
    {
        canUseMGun = true;
    }

    void chaserLaser()
    {
        Instantiate(chaserMsleGO, transform.position, Quaternion.identity);
    }

    void sideGuns()
    {
        // hPlus and shotAngle pair by index. Roll 2 gives a sideways speed of -4 and a turn of -36
        // degrees, while roll 4 fires straight down.
        float[] hPlus = new float[] { -8f, -6f, -4f, -2f, 0f, 2f, 4f, 6f, 8f };
        Vector3[] shotAngle = new Vector3[] 
        {
            new Vector3(0f, 0f, -72f),
            new Vector3(0f, 0f, -54f),
            new Vector3(0f, 0f, -36f),
            new Vector3(0f, 0f, -18f),
            new Vector3(0f, 0f, 0f),
            new Vector3(0f, 0f, 18f),
            new Vector3(0f, 0f, 36f),
            new Vector3(0f, 0f, 54f),
            new Vector3(0f, 0f, 72f)
        };
        int roll = Random.Range(0, 9);

        // A coin flip picks sGunPods[0] or sGunPods[1], so that array needs at least two entries.
        if (Random.value <= 0.5f)
        {//left
            GameObject newBullet = Instantiate(sGunG0, sGunPods[0].transform.position, Quaternion.Euler(shotAngle[roll]));
            newBullet.GetComponent<Rigidbody2D>().velocity = new Vector2(
                hPlus[roll],
                -newBullet.GetComponent<enemyProjectile>().speed
            );
        }
        else
        {//right
            GameObject newBullet = Instantiate(sGunG0, sGunPods[1].transform.position, Quaternion.Euler(shotAngle[roll]));
            newBullet.GetComponent<Rigidbody2D>().velocity = new Vector2(
                hPlus[roll],
                -newBullet.GetComponent<enemyProjectile>().speed
            );
        }
    }
}
