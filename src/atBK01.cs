/*
 * Drives a boss that picks one of four attacks at random whenever a round opens, then sets a
 * cooldown before the next round. FixedUpdate selects by setting one attackN flag. The ram,
 * bombard and spread attacks run once and clear their flag. The main gun keeps firing at random
 * every step until a later round changes the flags. The ram is a two-phase dive carried by
 * chargePlayer and returningToPos, and horizontalMove stays paused until the return ends. Bombing
 * only raises beginBombing, which bombardManager reads and clears when the boss enters its
 * trigger.
 */
using UnityEngine;

public class atBK01 : atFighter
{
    public GameObject mainGunGO, bombMod, spreadGO, flame, warning;
    public float cd1, cd2, cd3, cd4, attackRate2, attackRate3, attackRate4;
    public int warnSnd;    
    public bool beginBombing;

    /// <summary>
    /// padding is half the sprite's width, and the Y bounds set in Start are inset by it.
    /// </summary>
    float padding, ramAttackYLimit, ramSpeed, originalYPos;

    bool getNextAttack;
    bool attack1, attack2, attack3, attack4;
    bool chargePlayer, returningToPos;
    bool canBomb, canSpread;

    MusicManager musicManager;

    void Start()
    { 
        getNextAttack = true;
        canBomb = true;
        canSpread = true;
        beginBombing = false;

        musicManager = FindObjectOfType<MusicManager>();

        padding = GetComponent<Renderer>().bounds.size.x / 2;
        ramAttackYLimit = globalVars.Instance.minY + padding;
        originalYPos = globalVars.Instance.maxY - padding;

        ramSpeed = GetComponent<horizontalMove>().speed * 2.5f;

        chargePlayer = false;
        returningToPos = false;
    }

    void FixedUpdate()
    {
        // Both phase flags are true together only when a ram is ordered while a return is still
        // running; a coin flip then keeps one phase, so the movement code below never runs both.
        if (chargePlayer && returningToPos)
        {
            if (Random.value <= 0.5f)
            {
                chargePlayer = true;
                returningToPos = false;
            }
            else
            {
                chargePlayer = false;
                returningToPos = true;
            }
        }
        
        // The four checks run in sequence and each later success overwrites the earlier picks, so
        // the last passing check wins. Every success also replaces the cooldown Invoke, so
        // one round is pending at a time.
        if (getNextAttack)
        {
            if (Random.value <= .33f)
            {
                attack1 = true;
                attack2 = false;
                attack3 = false;
                attack4 = false;
                getNextAttack = false;
                cooldown(cd1);
            }
            if (Random.value <= .99f)
            {
                attack1 = false;
                attack2 = true;
                attack3 = false;
                attack4 = false;
                getNextAttack = false;
                cooldown(cd2);
            }
            // Bombing is skipped during a dive, and canBomb stays false for cd3 after each
            // bombard.
            if (Random.value <= 0.4f && canBomb && !chargePlayer)
            {
                attack1 = false;
                attack2 = false;
                attack3 = true;
                attack4 = false;
                getNextAttack = false;
                cooldown(cd3);
            }
            if (Random.value <= 0.8f && canSpread)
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
            ramAttack();
            attack1 = false;
        }
        if (attack2)
        {
            // In FixedUpdate deltaTime is the fixed step, so this is a per-step chance: with a
            // 0.02 s step and attackRate2 of 10 it is 0.2, about ten shots per second on average.
            float ObjectsPerSecond = Time.deltaTime * attackRate2;

            if (Random.value < ObjectsPerSecond)
            {
                mainAttack();
            }
        }
        if (attack3)
        {
            bombardAttack();
            attack3 = false;
        }
        if (attack4)
        {
            spreadAttack();
            attack4 = false;
        }

        if (chargePlayer)
        {
            // Dives straight down at the current x at 2.5 times the horizontal speed; a speed of 4
            // gives 10 units per second.
            transform.position = Vector2.MoveTowards(transform.position, new Vector2(transform.position.x, ramAttackYLimit), ramSpeed * Time.deltaTime);
            // MoveTowards stops exactly on the target rather than overshooting, so this comparison
            // is reached.
            if (transform.position.y <= ramAttackYLimit)
            {
                returningToPos = true;
                chargePlayer = false;
            }
        }

        if (returningToPos)
        {
            transform.position = Vector2.MoveTowards(transform.position, new Vector2(transform.position.x, originalYPos), ramSpeed * Time.deltaTime);
            if (transform.position.y >= originalYPos)
            {
                // Horizontal travel resumes and the flame hides only once the boss is back at its
                // top row.
                GetComponent<horizontalMove>().canMove = true;
                returningToPos = false;
                flame.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Cancelling first means only the latest selection's delay reopens the round; an Invoke queued
    /// by an earlier check in the same step is dropped.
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

    void ramAttack()
    {
        // Horizontal movement stops for the whole dive, and the return branch in FixedUpdate turns
        // it back on.
        GetComponent<horizontalMove>().canMove = false;
        chargePlayer = true;
        flame.SetActive(true);

        // The warning spawns at a fixed point, not near the boss.
        Instantiate(warning, new Vector2(10, 20), Quaternion.identity);
    }

    void mainAttack()
    {
        GameObject bullet = Instantiate(mainGunGO, transform.position, Quaternion.identity);
        bullet.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -bullet.GetComponent<enemyProjectile>().speed);
    }

    void bombardAttack()
    {
        // bombardManager consumes this flag: it activates bombMod on the next trigger entry and
        // clears the flag.
        beginBombing = true;
        canBomb = false;
        Invoke("refreshBomb", cd3);
    }
    void refreshBomb()
    {
        canBomb = true;
    }

    void spreadAttack()
    {
        // refreshSpread restores canSpread after cd4, apart from the round cooldown.
        canSpread = false;
        Invoke("refreshSpread", cd4);

        // The nine bullets share the downward speed and differ only in x velocity, fanning from -8
        // to 8 in steps of 2.
        float[] spread = { -8, -6, -4, -2, 0, 2, 4, 6, 8 };
        for (int i = 0; i < spread.Length; i++)
        {
            GameObject bullet = Instantiate(spreadGO, transform.position, Quaternion.identity);
            bullet.GetComponent<Rigidbody2D>().velocity = new Vector2(spread[i], -bullet.GetComponent<enemyProjectile>().speed);
        }
    }

    void refreshSpread()
    {
        canSpread = true;
    }
}
