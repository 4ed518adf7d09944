/*
 * Runs a boss that rolls among a shield, a laser sweep, rockets and calling guard bots, waiting a
 * cooldown before the next roll. The laser stops horizontalMove and sets moveR or moveL, so
 * FixedUpdate slides the boss toward rEdge or lEdge. When laserCtrl touches the boss, it switches
 * the boss to moveC and shows the laser, and a laserCtrl with stopLaser set ends the sweep.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class atBF01 : atFighter {
    
    public GameObject shieldG0; //用来记录护盾物体
    public GameObject laserG0; //用于记录激光物体
    public GameObject hMsleGO;
    public GameObject laserCtrls;
    public GameObject warning;
    public GameObject guardBot;
    /// <summary>
    /// rocketAttack indexes 0 to 5, so six spawn points must be assigned.
    /// </summary>
    public GameObject[] spwnPnts = new GameObject[6];
    public float cd1;
    public float cd2;
    public float cd3;
    public float cd4;
    public float attackRate2;
    public float attackRate3;
    public float attackRate4;
    public float lsrSweepSpd;
    public float shieldDuration;
    public Vector2 target;
    public Vector2 rEdge;
    public Vector2 lEdge;
    public Vector2 center;
    public int warnSnd;
    public bool moveR;
    public bool moveL;
    public bool moveC;
    public int maxHelpers; //小型飞行器的最大存在数量

    //随机决定下一次攻击
    private bool getNextAttack;
    private bool attack1;
    private bool attack2;
    private bool attack3;
    private bool attack4;
    private bool canShield;
    private bool canLaser;
    private bool canCall;
    private MusicManager musicManager;

    void Start() {
        getNextAttack = true;
        canShield = true;
        canLaser = true;
        canCall = true;
        moveR = false;
        moveL = false;
        Instantiate(laserCtrls, new Vector2(0,0), Quaternion.identity);
        target = FindObjectOfType<PlayerShip>().gameObject.transform.position;
        musicManager = FindObjectOfType<MusicManager>();
    }

    void FixedUpdate() {
        
        //用随机数来产生下一次攻击方式
        if(getNextAttack){

            // Checks roll separately and the last one to pass wins; the shield and laser branches
            // are skipped while their lockouts from activateShield and laserAttack run.
            if(Random.value <= 0.2f && canShield){
                attack1 = true;
                attack2 = false;
                attack3 = false;
                attack4 = false;
                getNextAttack = false;
                cooldown(cd1);
            }

            if(Random.value <= 0.5f && canLaser){
                attack1 = false;
                attack2 = true;
                attack3 = false;
                attack4 = false;
                getNextAttack = false;
                cooldown(cd2);
            }
            
            if(Random.value <= 0.8f){
                attack1 = false;
                attack2 = false;
                attack3 = true;
                attack4 = false;
                getNextAttack = false;
                cooldown(cd3);
            }

            // Helpers are called only while fewer than maxHelpers atGuardBot objects exist and
            // canCall is set.
            if(Random.value <= 0.4f && FindObjectsOfType(typeof(atGuardBot)).Length < maxHelpers && canCall){
                attack1 = false;
                attack2 = false;
                attack3 = false;
                attack4 = true;
                getNextAttack = false;
                cooldown(cd4);
            }
        }

        if(attack1){
            activateShield();
            attack1 = false;
        }

        if(attack2){
            laserAttack();
            attack2 = false;
        }

        // Rocket mode stays on, so each step keeps a deltaTime times attackRate3 chance to fire; a
        // 0.02 step and rate 1 give 2% per step.
        if(attack3){
            float fireCheck = Time.deltaTime * attackRate3;
            if(Random.value < fireCheck){
                rocketAttack();
            }
        }
        if(attack4){
            callHelp();
            attack4 = false;
        }

        //控制激光的移动
        if(moveR){
            laserSweep(rEdge);
        } else if (moveL){
            laserSweep(lEdge);
        } else if (moveC){
            laserSweep(center);
        }
    }

    //开启新攻击延时，类似于冷却时间
    void cooldown(float cd) {
        CancelInvoke("beginNextRdmRound");
        Invoke("beginNextRdmRound", cd);
    }

    //启动新攻击组
    void beginNextRdmRound(){
        getNextAttack = true;
    }

    //激活盾牌
    void activateShield(){
        shieldG0.SetActive(true);
        canShield = false;
        // The shield stays up for shieldDuration and can be chosen again after cd1, which the roll
        // cooldown also uses.
        Invoke("inactShield", shieldDuration);
        Invoke("refreshShield", cd1);
    }
    void inactShield(){//关闭盾牌
        shieldG0.SetActive(false);
    }
    void refreshShield(){//冷却盾牌
        canShield = true;
    }

    //发射激光
    void laserAttack()
    {

        // horizontalMove stays off through canMove until a laserCtrl with stopLaser set turns it
        // back on.
        gameObject.GetComponent<horizontalMove>().canMove = false;
        canLaser = false;
        Invoke("rechargeLaser", cd2);
        if(Random.value < 0.5f){
            Instantiate(warning, new Vector2(10, -9.75f), Quaternion.identity);
            moveR = true;
        } else {
            Instantiate(warning, new Vector2(0, -9.75f), Quaternion.identity);
            moveL = true;
        }
    }
    void rechargeLaser(){
        canLaser = true;
    }
    //控制激光的移动
    void laserSweep(Vector2 dir){
        transform.position = Vector2.MoveTowards(transform.position, dir, lsrSweepSpd*Time.deltaTime);
    }

    //发射导弹
    void rocketAttack(){
        // One rocket comes from points 0 to 2 and one from 3 to 5, since the integer Range
        // excludes its upper bound.
        int rdm = Random.Range(0, 3);
            Instantiate(hMsleGO, spwnPnts[rdm].transform.position, Quaternion.identity);
            rdm = Random.Range(3, 6);
            Instantiate(hMsleGO, spwnPnts[rdm].transform.position, Quaternion.identity);
    }
    
    //召唤小型机
    public void callHelp(){
        // Both bots share one height, 8 or 7, picked once, and spawn at x 7 and 13; calls are
        // locked for cd4.
        float[] posY = new float []{8f, 7f};
        int rdm = Random.Range(0,2);
        canCall = false;
        Invoke("refreshCall", cd4);
        Instantiate(guardBot, new Vector2(7, posY[rdm]), Quaternion.identity);
        Instantiate(guardBot, new Vector2(13, posY[rdm]), Quaternion.identity);
    }

    void refreshCall(){
        canCall = true;
    }
}
