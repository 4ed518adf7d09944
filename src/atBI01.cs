/*
 * Drives a boss that chooses among twin shots, a slow bomb and a warned saw through independent
 * random rolls. The latest passing roll wins, and its cooldown reopens the selection. Twin shots
 * keep firing by a per-step chance while selected. The bomb and saw start once per selection, and
 * the saw locks itself out through canSaw for cd4. The health read in Start is kept, so a second
 * sphere can switch on once health falls to half.
 */
using UnityEngine;

public class atBI01 : atFighter
{
    public GameObject mainGunGO;
    public GameObject slowBombGO;
    public GameObject sawG0;
    public GameObject core;
    public GameObject pod1;
    public GameObject pod2;
    public GameObject bSphere02;
    public GameObject warningGO;
    public GameObject warningSpot;
    public float cd1;
    public float cd2;
    public float cd3;
    public float cd4;
    public float attackRate2;
    public float attackRate3;
    public float attackRate4;
    public float bombSpeed;
    public Vector2 target;
    public int warnSnd;
    public bool canSaw;
    bool getNextAttack, attack1, attack2, attack3, attack4;
    float maxHealth;
    MusicManager musicManager;
 
    // Use this for initialization
    void Start()
    {
        getNextAttack = true;
        canSaw = true;
        maxHealth = GetComponent<enHealth>().health;
        target = FindObjectOfType<PlayerShip>().gameObject.transform.position;
        musicManager = FindObjectOfType<MusicManager>();
    }

    void FixedUpdate()
    {
        if (getNextAttack)
        {
            if (Random.value <= 0f)
            {
                attack1 = true;
                attack2 = false;
                attack3 = false;
                attack4 = false;
                getNextAttack = false;
                cooldown(cd1);
            }
            if (Random.value <= 0.8f)
            {
                attack1 = false;
                attack2 = true;
                attack3 = false;
                attack4 = false;
                getNextAttack = false;
                cooldown(cd2);
            }
            if (Random.value <= 0.5f)
            {
                attack1 = false;
                attack2 = false;
                attack3 = true;
                attack4 = false;
                getNextAttack = false;
                cooldown(cd3);
            }
            if (Random.value <= 0.35f && canSaw)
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
        }
        if (attack2)
        {
            // With a 0.02 s step and an attackRate2 of 10, each step has a 0.2 chance to fire from
            // both pods.
            float atkChance = Time.deltaTime * attackRate2;
            if (Random.value < atkChance)
            {
                mainAttack();
            }

        }
        if (attack3)
        {
            dropBomb();
            attack3 = false;
        }
        if (attack4)
        {
            sawWarn();
            attack4 = false;
        }

        // maxHealth is the health seen in Start, so a boss starting at 200 turns bSphere02 on at
        // 100 or below. The check repeats each step but only ever activates the sphere.
        if (GetComponent<enHealth>().health <= maxHealth * 0.5f)
        {
            bSphere02.SetActive(true);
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

    void mainAttack()
    {
        // The pod1 shot is turned 180 degrees about Y, mirroring it against the pod2 shot. Both
        // travel straight down.
        GameObject newBullet1 = Instantiate(mainGunGO, pod1.transform.position, Quaternion.Euler(0f, 180f, 0f));
        newBullet1.GetComponent<Rigidbody2D>().velocity = 
            new Vector2(0f, -newBullet1.GetComponent<enemyProjectile>().speed);

        GameObject newBullet2 = Instantiate(mainGunGO, pod2.transform.position, Quaternion.identity);
        newBullet2.GetComponent<Rigidbody2D>().velocity = 
            new Vector2(0f, -newBullet1.GetComponent<enemyProjectile>().speed);
    }

    void dropBomb()
    {
        GameObject newBullet = Instantiate(slowBombGO, transform.position, Quaternion.identity);
        // The bomb's fall speed comes from bombSpeed here, not from its enemyProjectile speed.
        newBullet.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, -bombSpeed);
    }

    void sawWarn()
    {
        canSaw = false;
        Invoke("refreshSaw", cd4);
        // SetParent with true keeps the warning at its current world position while it follows
        // warningSpot. The saw spawns at core one second later.
        GameObject currentWarning = Instantiate(warningGO, warningSpot.transform.position, Quaternion.identity);
        currentWarning.transform.SetParent(warningSpot.transform, true);
        Invoke("fireSaw", 1f);
    }

    void fireSaw()
    {
        Instantiate(sawG0, core.transform.position, Quaternion.identity);
    }

    void refreshSaw()
    {
        canSaw = true;
    }
}
