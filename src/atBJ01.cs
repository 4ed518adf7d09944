/*
 * Drives a boss whose selection rounds pick a laser, a cannon volley, a spark bomb or a thunder
 * strike. The latest passing roll wins, and its cooldown times the next round. Laser and cannon
 * keep firing by a per-step chance while selected. The bomb and thunder fire once per selection
 * and block themselves through canSpark and canThunder until refreshBomb and refreshThunder run.
 * Thunder is staged: a glow and a warning appear first, and thunderTime seconds later the glow
 * turns off and the strike spawns.
 */
using UnityEngine;

public class atBJ01 : atFighter
{
    public GameObject laserGO;
    public GameObject cannonFireG0;
    public GameObject sparkBombGO;
    public GameObject thunderGO;
    public GameObject laserPod;
    public GameObject thunderPod;
    public GameObject glow;
    public GameObject warning;
    public GameObject[] cannonPods;
    public float cd1;
    public float cd2;
    public float cd3;
    public float cd4;
    public float attackRate2;
    public float attackRate3;
    public float attackRate4;
    public float thunderTime;
    public int warnSnd;
    bool getNextAttack, attack1, attack2, attack3, attack4, canSpark, canThunder;
    MusicManager musicManager;
 
    // Use this for initialization
    void Start()
    {
        getNextAttack = true;
        canSpark = true;
        canThunder = true;
        musicManager = FindObjectOfType<MusicManager>();
    }

    void FixedUpdate()
    {
        if (getNextAttack)
        {
            // Laser and cannon each pass four times in five, so a round usually ends on one of
            // them unless the spark or thunder roll after them also passes.
            if (Random.value <= 0.8f)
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
            if (Random.value <= 0.5f && canSpark)
            {
                attack1 = false;
                attack2 = false;
                attack3 = true;
                attack4 = false;
                getNextAttack = false;
                cooldown(cd3);
            }
            if (Random.value <= 0.4f && canThunder)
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
            // The laser's chance uses the attackRate inherited from atFighter rather than a rate
            // declared here.
            float atkChance = Time.deltaTime * attackRate;
            if (Random.value < atkChance)
            {
                laserAttack();
            }
        }
        if (attack2)
        {
            float atkChance = Time.deltaTime * attackRate2;
            if (Random.value < atkChance)
            {
                cannonAttack();
            }

        }
        if (attack3)
        {
            bombAttack();
            attack3 = false;
        }
        if (attack4)
        {
            thunderWarn();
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

    void laserAttack()
    {
        GameObject newBullet = Instantiate(laserGO, laserPod.transform.position, Quaternion.identity);
        newBullet.GetComponent<Rigidbody2D>().velocity = 
            new Vector3(0f, -newBullet.GetComponent<enemyProjectile>().speed, 0f);
    }

    void cannonAttack()
    {
        // Pods and drifts pair by index: pods 0 and 1 drift -2 and 2, pods 2 and 3 drift -1 and 1,
        // and pods 4 and 5 drift -0.5 and 0.5. cannonPods may therefore hold at most six entries.
        float[] hPlus = new float[] { -2f, 2f, -1f, 1f, -0.5f, 0.5f};
        for (int i = 0; i < cannonPods.Length; i++)
        {
            GameObject newBullet = Instantiate(cannonFireG0, cannonPods[i].transform.position, Quaternion.identity);
            newBullet.GetComponent<Rigidbody2D>().velocity = 
                new Vector3(hPlus[i], -newBullet.GetComponent<enemyProjectile>().speed, 0f);
        }
    }

    void bombAttack()
    {
        canSpark = false;
        Invoke("refreshBomb", cd3);
        // The spark bomb leaves from laserPod and falls at its own projectile speed.
        GameObject newBullet =  Instantiate(sparkBombGO, laserPod.transform.position, Quaternion.identity);
        newBullet.GetComponent<Rigidbody2D>().velocity = 
            new Vector3(0f, -newBullet.GetComponent<enemyProjectile>().speed, 0f);
    }

    void refreshBomb()
    {
        canSpark = true;
    }

    void thunderWarn()
    {
        glow.SetActive(true);
        canThunder = false;
        Invoke("refreshThunder", cd4);
        Invoke("releaseThunder", thunderTime);
        // The warning sits at the fixed world point (10, 20), not relative to the boss.
        Instantiate(warning, new Vector2(10f, 20f), Quaternion.identity);
    }

    void releaseThunder()
    {
        glow.SetActive(false);
        Instantiate(thunderGO, thunderPod.transform.position, Quaternion.identity);
    }

    void refreshThunder()
    {
        canThunder = true;
    }
}
