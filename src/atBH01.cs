/*
 * Drives a boss whose four attacks are picked by independent random rolls whenever getNextAttack
 * is set. The last passing roll wins, and its cooldown reopens the selection. Claws, regeneration
 * and the spread shot start once per selection and lock themselves out through canClaw, canRegen
 * and canSpread until delayed Invokes restore them. Bombing alone stays selected, dropping bombs
 * by a per-step chance until the next round replaces it.
 */
using UnityEngine;

public class atBH01 : atFighter
{
    public GameObject clawG0;
    public GameObject bombG0;
    public GameObject chaserMsleGO;
    public GameObject spreadG0;
    public GameObject warningGO;
    public GameObject healingMod;
    public GameObject[] lClawPos;
    public GameObject[] rClawPos;
    public GameObject[] bombPos;
    public float cd1;
    public float cd2;
    public float cd3;
    public float cd4;
    public float attackRate2;
    public float attackRate3;
    public float attackRate4;
    public float regenDuration;
    public int warnSnd;
    public bool canClaw, canRegen, canSpread;
    bool getNextAttack, attack1, attack2, attack3, attack4;
    MusicManager musicManager;
 
    // Use this for initialization
    void Start()
    {
        getNextAttack = true;
        canClaw = true;
        canRegen = true;
        canSpread = true;
        musicManager = FindObjectOfType<MusicManager>();
    }

    void FixedUpdate()
    {
        if (getNextAttack)
        {
            if (Random.value <= 0.2f && canClaw)
            {
                attack1 = true;
                attack2 = false;
                attack3 = false;
                attack4 = false;
                getNextAttack = false;
                cooldown(cd1);
            }
            // This roll has no availability gate and passes about nine times in ten. Only a
            // passing regen or spread roll after it can override it.
            if (Random.value <= 0.9f)
            {
                attack1 = false;
                attack2 = true;
                attack3 = false;
                attack4 = false;
                getNextAttack = false;
                cooldown(cd2);
            }
            if (Random.value <= 0.25f && canRegen)
            {
                attack1 = false;
                attack2 = false;
                attack3 = true;
                attack4 = false;
                getNextAttack = false;
                cooldown(cd3);
            }
            if (Random.value <= 0.4f && canSpread)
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
            clawWarn();
            attack1 = false;
        }
        if (attack2)
        {
            // The chance scales with step length, so bombs fall at a steady average rate while
            // bombing stays chosen.
            float atkChance = Time.deltaTime * attackRate3;
            if (Random.value < atkChance)
            {
                dropBomb();
            }

        }
        if (attack3)
        {
            actRegen();
            attack3 = false;
        }
        if (attack4)
        {
            spreadAttack();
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

    /// <summary>
    /// The side is a coin flip. The warning marks x 0 or x 10 at y -9.75, and the matching claw
    /// volley follows 2 seconds later, while canClaw stays false for cd1.
    /// </summary>
    void clawWarn()
    {
        canClaw = false;
        Invoke("refreshClaw", cd1);
        if (Random.value <= 0.5f)
        {
            Instantiate(warningGO, new Vector2(0f, -9.75f), Quaternion.identity);
            Invoke("clawAttackL", 2f);
        }
        else
        {
            Instantiate(warningGO, new Vector2(10f, -9.75f), Quaternion.identity);
            Invoke("clawAttackR", 2f);
        }
    }
    
    void clawAttackL()
    {
        // Shot i leaves lClawPos[i] with a sideways speed of -i and a turn of -15 times i degrees.
        // The shots fan from straight down at i 0 to -6 and -90 degrees at i 6, so lClawPos needs
        // seven entries.
        float[] hPlus = new float[] { 0, -1f, -2f, -3f, -4f, -5f, -6f };
        Vector3[] shotAngle = new Vector3[] {
            new Vector3(0f, 0f, 0f), 
            new Vector3(0f, 0f, -15f),
            new Vector3(0f, 0f, -30f),
            new Vector3(0f, 0f, -45f),
            new Vector3(0f, 0f, -60f),
            new Vector3(0f, 0f, -75f),
            new Vector3(0f, 0f, -90f)
        };

        for (int i = 0; i < hPlus.Length; i++)
        {
            GameObject newBullet = Instantiate(clawG0, lClawPos[i].transform.position,
                Quaternion.Euler(shotAngle[i]));
            newBullet.GetComponent<Rigidbody2D>().velocity = new Vector2(
                hPlus[i], 
                -newBullet.GetComponent<enemyProjectile>().speed
            );
        }

    }
    
    void clawAttackR()
    {
        // Mirrors clawAttackL: shot i drifts +i sideways and turns +15 times i degrees, leaving
        // from rClawPos[i].
        float[] hPlus = new float[] { 0, 1f, 2f, 3f, 4f, 5f, 6f };
        Vector3[] shotAngle = new Vector3[] {
            new Vector3(0f, 0f, 0f), 
            new Vector3(0f, 0f, 15f),
            new Vector3(0f, 0f, 30f),
            new Vector3(0f, 0f, 45f),
            new Vector3(0f, 0f, 60f),
            new Vector3(0f, 0f, 75f),
            new Vector3(0f, 0f, 90f)
        };

        for (int i = 0; i < hPlus.Length; i++)
        {
            GameObject newBullet = Instantiate(clawG0, rClawPos[i].transform.position,
                Quaternion.Euler(shotAngle[i]));
            newBullet.GetComponent<Rigidbody2D>().velocity = new Vector2(
                hPlus[i], 
                -newBullet.GetComponent<enemyProjectile>().speed
            );
        }
    }
    
    void refreshClaw()
    {
        canClaw = true;
    }

    void dropBomb()
    {
        // roll runs from 0 to 9, so bombPos must hold at least ten spawn points.
        int roll = Random.Range(0, 10);
        GameObject newBullet = Instantiate(bombG0, bombPos[roll].transform.position, Quaternion.identity);
        newBullet.GetComponent<Rigidbody2D>().velocity = new Vector2(0,-newBullet.GetComponent<enemyProjectile>().speed);
    }

    /// <summary>
    /// healingMod stays active for regenDuration seconds, while canRegen stays false for cd3
    /// seconds.
    /// </summary>
    void actRegen()
    {
        healingMod.SetActive(true);
        attack3 = false;
        canRegen = false;
        Invoke("refreshRegen", cd3);
        Invoke("cancelRegen", regenDuration);
    }

    void refreshRegen()
    {
        canRegen = true;
    }

    void cancelRegen()
    {
        healingMod.SetActive(false);
    }

    void spreadAttack()
    {
        canSpread = false;
        Invoke("refreshSpread", cd4);

        // Eleven bullets leave the boss's own position with sideways speeds from -10 to 10 in
        // steps of 2. The middle one falls straight down.
        float[] hPlus = new float[] {-10f, -8f, -6f, -4f, -2f, 0f, 2f, 4f, 6f, 8f, 10f};

        for (int i = 0; i < hPlus.Length; i++)
        {
            GameObject newBullet = Instantiate(spreadG0, transform.position, Quaternion.identity);
            newBullet.GetComponent<Rigidbody2D>().velocity = new Vector2(
                hPlus[i],
                -newBullet.GetComponent<enemyProjectile>().speed
            );
        }
    }

    void refreshSpread()
    {
        canSpread = true;
    }
}
