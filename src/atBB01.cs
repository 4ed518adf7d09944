/*
 * Runs a second boss's attack pattern with the same roll-and-cooldown scheme: a ram dive, calling
 * helpers, single spread shots in random directions, and falling bombs. The ram turns off
 * horizontalMove and drops straight down to ramAttackYLimit at triple the horizontal speed. It
 * then climbs back to originalYPos and turns horizontal movement back on. The chargePlayer and
 * returningToPos flags track these two phases, and FixedUpdate moves the boss for whichever phase
 * is active.
 */
using UnityEngine;

public class atBB01 : atFighter
{
    public GameObject spreadGO;
    public GameObject bombG0;
    public GameObject helper1;
    public GameObject helper2;
    public GameObject fireEffect;
    public GameObject warning;

    public float cd1;
    public float cd2;
    public float cd3;
    public float cd4;

    public float attackRate2;
    public float attackRate3;
    public float attackRate4;
    public float bombSpeed;

    public int warnSnd;
    public int maxHelpers;
    public int fireChargeSnd;

    float padding;
    float ramAttackYLimit;
    float ramSpeed;
    private float originalYPos;
    bool getNextAttack;
    bool attack1;
    bool attack2;
    bool attack3;
    bool attack4;

    bool chargePlayer;
    bool returningToPos;

    MusicManager musicManager;

    // Use this for initialization
    void Start()
    {
        getNextAttack = true;
        musicManager = FindObjectOfType<MusicManager>();
        padding = GetComponent<Renderer>().bounds.size.x / 2;
        // Both limits use half the sprite width: the dive floor sits that far above minY, and the
        // home height sits that far below maxY.
        ramAttackYLimit = globalVars.Instance.minY + this.padding;
        originalYPos = globalVars.Instance.maxY - this.padding;
        // The ram moves at three times the horizontal speed, so a speed of 2 gives 6 units per
        // second.
        ramSpeed = this.GetComponent<horizontalMove>().speed * 3;
        chargePlayer = false;
        returningToPos = false;
    }

    void FixedUpdate()
    {
        // A ram picked during the climb back sets both flags; on the next step a coin flip keeps
        // only one phase.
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

        // Later successful checks override earlier ones, each replacing the cooldown Invoke.
        if (getNextAttack)
        {
            if (Random.value <= 0.25f)
            {
                attack1 = true;
                attack2 = false;
                attack3 = false;
                attack4 = false;
                getNextAttack = false;
                cooldown(cd1);
            }
            // This boss is itself an atFighter and counts toward maxHelpers, so with maxHelpers 3
            // helpers are called only while at most one other fighter exists.
            if (Random.value <= 0.25f && FindObjectsOfType<atFighter>().Length < maxHelpers)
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
            if (Random.value <= 0.25f)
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
            // Ram and call-for-help act once per pick and clear their flags, while spread and bomb
            // keep firing until the next successful pick.
            ramAttack();
            attack1 = false;
        }
        if (attack2)
        {
            callHelp();
            attack2 = false;
        }
        if (attack3)
        {
            float fireCheck = Time.deltaTime * attackRate3;
            if (Random.value < fireCheck) { spreadAttack(); }
        }
        if (attack4)
        {
            float fireCheck = Time.deltaTime * attackRate4;
            if (Random.value < fireCheck) { bombAttack(); }
        }
        if (chargePlayer)
        {
            transform.position = Vector2.MoveTowards(transform.position, 
                new Vector2(transform.position.x, ramAttackYLimit), ramSpeed * Time.deltaTime);
            // MoveTowards stops exactly on the target, so the <= test is reached; the return phase
            // then starts moving in the same step.
            if (transform.position.y <= ramAttackYLimit)
            {
                returningToPos = true;
                chargePlayer = false;
            }
        }
        if (returningToPos)
        {
            transform.position = Vector2.MoveTowards(transform.position,
                new Vector2(transform.position.x, originalYPos), ramSpeed * Time.deltaTime);
            if(transform.position.y >= originalYPos)
            {
                // Horizontal movement resumes only once the boss is back at its home height.
                GetComponent<horizontalMove>().canMove = true;
                returningToPos = false;
            }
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

    void ramAttack()
    {
        GetComponent<horizontalMove>().canMove = false;
        chargePlayer = true;
        fireEffect.SetActive(true);
        musicManager.playSE("SFX", fireChargeSnd);
        // The warning spawns at the fixed world point (10, 20), and its warningSnd isSingle flag
        // is set.
        GameObject newWarning = Instantiate(warning, new Vector2(10,20), Quaternion.identity);
        warningSnd ws = newWarning.GetComponent<warningSnd>();
        ws.isSingle = true; 
    }

    void callHelp()
    {
        // Both helpers spawn at the fixed point (10, 9.5).
        Instantiate(helper1, new Vector2(10, 9.5f), Quaternion.identity);
        Instantiate(helper2, new Vector2(10, 9.5f), Quaternion.identity);
    }

    void spreadAttack()
    {
        float[] directions = new float[9] { -12, -9, -6, -3, 0, 3, 6, 9, 12 };
        // The integer Random.Range excludes its upper bound, so the index is 0 to 8; one shot goes
        // in one random direction at full prefab speed.
        int dirIndx = Random.Range(0, directions.Length);
        GameObject temp = Instantiate(spreadGO, transform.position, Quaternion.identity);
        temp.GetComponent<Rigidbody2D>().velocity = new Vector2(directions[dirIndx],
            -projectile.GetComponent<enemyProjectile>().speed);
    }

    void bombAttack()
    {
        GameObject bomb = Instantiate(bombG0, transform.position, Quaternion.identity);
        // Bombs fall straight down at bombSpeed, not at the prefab projectile's speed.
        bomb.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -bombSpeed);

    }
}
