/*
 * Runs a boss that picks one of four attacks at random, fires it once, then waits for that
 * attack's cooldown before picking again. FixedUpdate rolls while getNextAttack is set, and
 * cooldown reopens the roll through beginNextRdmRound. The wheel has its own lockout, and fire
 * balls are capped by how many fireBall objects exist.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class atBD01 : atFighter {
    
    public GameObject flameGO;
    public GameObject ballG0;
    public GameObject wheelGO;
    public GameObject bombGO;
    public GameObject warningG0;
    public GameObject walls;
    public float cd1;
    public float cd2;
    public float cd3;
    public float cd4;
    public float attackRate2;
    public float attackRate3;
    public float attackRate4;
    public float warnTime; //火轮出现前的警告时间
    public int warnSnd; //警告音效，0为安静，1为警告
    public int maxBalls; //可以存活的火球的数量

    //随机决定下一次攻击
    private bool getNextAttack;
    private bool attack1;
    private bool attack2;
    private bool attack3;
    private bool attack4;
    private MusicManager musicManager;
    private bool canUseWheel;

    void Start() {
        getNextAttack = true;
        canUseWheel = true;
        musicManager = FindObjectOfType<MusicManager>();
        Instantiate(walls, new Vector2(0,0), Quaternion.identity);
    }

    void FixedUpdate() {

        //增加随机性
        if(getNextAttack){

            // Each check rolls its own Random.value and none excludes the others, so when several
            // pass in one step the last one sets the flags and cooldown; if none pass, the roll
            // repeats next step.
            if(Random.value <= 0.3f){
                attack1 = true;
                attack2 = false;
                attack3 = false;
                attack4 = false;
                getNextAttack = false;
                cooldown(cd1);
            }

            // With maxBalls 3 and three fireBall objects alive, this branch is skipped whatever
            // the roll.
            if(Random.value <= 0.9f && FindObjectsOfType(typeof(fireBall)).Length < maxBalls){
                attack1 = false;
                attack2 = true;
                attack3 = false;
                attack4 = false;
                getNextAttack = false;
                cooldown(cd2);
            }
            
            if(Random.value <= 0.2f && canUseWheel){
                attack1 = false;
                attack2 = false;
                attack3 = true;
                attack4 = false;
                getNextAttack = false;
                canUseWheel = false;
                cooldown(cd3);
                // canUseWheel comes back cd3 seconds later through restoreWheel, independent of
                // when the next round opens.
                Invoke("restoreWheel", cd3);
            }

            if(Random.value <= 0.3f){
                attack1 = false;
                attack2 = false;
                attack3 = false;
                attack4 = true;
                getNextAttack = false;
                cooldown(cd4);
            }
        }

        if(attack1){
            flameShot();
            attack1 = false;
        }

        if(attack2){
            fireBall();
            attack2 = false;
        }

        if(attack3){
            fireWheel();
            attack3 = false;
        }

        if(attack4){
            fireBomb();
            attack4 = false;
        }
    }

    //开启新攻击延时，类似于冷却时间
    void cooldown(float cd) {
        // Cancelling first leaves a single pending beginNextRdmRound, so only the last cooldown
        // set in a roll counts.
        CancelInvoke("beginNextRdmRound");
        Invoke("beginNextRdmRound", cd);
    }

    //冷却旋轮
    void restoreWheel(){
        canUseWheel = true;
    }

    //启动新攻击组
    void beginNextRdmRound(){
        getNextAttack = true;
    }

    //发射火焰弹
    void flameShot(){
        // Flame shots go straight down only while the boss is between x 3.25 and 16.75; elsewhere
        // the round passes without one.
        if(transform.position.x >= 3.25f){
            if(transform.position.x <= 16.75f){    
            GameObject fireballo = Instantiate(flameGO, transform.position, Quaternion.identity);
            fireballo.GetComponent<Rigidbody2D>().velocity = new Vector3(0, -flameGO.GetComponent<enemyProjectile>().speed, 0);
            }
        }
    }

    //发射火球
    void fireBall(){
            float direction = 0f;
            // Equal odds of drifting one unit per second left or right while falling at the
            // prefab's projectile speed.
            if(Random.value < 0.5f){
                direction = -1f;
            } else {
                direction = 1f;
            }
            GameObject fireballo = Instantiate(ballG0, transform.position, Quaternion.identity);
            fireballo.GetComponent<Rigidbody2D>().velocity = new Vector2(direction, -ballG0.GetComponent<enemyProjectile>().speed);
    }
    //发射火轮
    void fireWheel(){
        // The wheel and its warning appear warnTime seconds after the attack is chosen.
        if(Random.value < 0.5f){
            Invoke("rightWheel", warnTime);
        } else {
            Invoke("leftWheel", warnTime);
        }
            
    }
    //发射炸弹
    void fireBomb(){
            GameObject bomb = Instantiate (bombGO, transform.position, Quaternion.identity);
            bomb.GetComponent<Rigidbody2D>().velocity = new Vector3 (0, -bombGO.GetComponent<enemyProjectile>().speed, 0);
    }

    //发射右边轮
    void rightWheel(){
        Instantiate(warningG0, new Vector2(0, 0), Quaternion.identity); //发出警告
        // Starts at x -12; with right set, moveWheel carries it to x 0 and back out.
        GameObject wheelgo = Instantiate(wheelGO, new Vector2(-12, 6), Quaternion.identity);
        wheelgo.GetComponent<moveWheel>().right = true;
    }

    //发射左边轮
    void leftWheel(){
        Instantiate(warningG0, new Vector2(10, 0), Quaternion.identity); //发出警告
        // Starts at x 32; with right cleared, moveWheel carries it to x 20 and back out.
        GameObject wheelgo = Instantiate(wheelGO, new Vector2(32, 6), Quaternion.identity);
        wheelgo.GetComponent<moveWheel>().right = false;
    }
}
