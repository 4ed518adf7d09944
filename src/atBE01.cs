/*
 * Runs a boss that picks an attack at random and then does one of three things until a later roll
 * picks another: keeps dropping mines at random moments, keeps firing arcing shots at random
 * moments, or launches one missile. FixedUpdate rolls while getNextAttack is set, and cooldown
 * schedules beginNextRdmRound. canFireMsle with cdMsle locks missiles for cd3 seconds. Start
 * spawns rotChangers at the origin.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class atBE01 : atFighter {
    public GameObject mineG0; //用于记录地雷物体
    public GameObject arcGO; //用于记录追踪物体，虽然这里只是只能往两边飞的弧线。
    public GameObject cloudG0; //用于记录云的物体
    public GameObject msleG01; //用于记录左边的导弹
    public GameObject msleG02; //用于记录右边的导弹
    public GameObject msleG03; //用于记录下方的导弹
    public GameObject pod1; //用于记录发射左边的位置
    public GameObject pod2; //用于记录发射右边的位置
    public GameObject pod3; //用于记录发射下方的位置
    public GameObject rotChangers; //用于变换追踪物的发射方向
    public GameObject warning4; //用于记录警告物体
    public GameObject smoke; //用于记录烟雾粒子系统

    public float cd1; //记录各种攻击的cd时间
    public float cd2; 
    public float cd3;
    public float cd4;
    public float attackRate2; //用来决定追踪物的发射概率
    public float attackRate3; //暂时没用
    public float attackRate4; //暂时没用
    public int warnSnd; //用于决定警告音效，0为安静，1为警告

    //随机决定下一次攻击
    private bool getNextAttack;
    private bool attack1;
    private bool attack2;
    private bool attack3;
    private bool attack4;
    private bool canFireMsle;
    private MusicManager musicManager;

    void Start() {
        getNextAttack = true;
        canFireMsle = true;
        musicManager = FindObjectOfType<MusicManager>();
        Instantiate(rotChangers, new Vector2(0,0), Quaternion.identity);
    }

    void FixedUpdate() {
        
        //用随机数生成下一次攻击方式
        if(getNextAttack){

            // The four checks roll separately and are not exclusive; when several pass, the last
            // sets the flags and cooldown, and when none pass the roll repeats next step with the
            // previous mode still running.
            if(Random.value <= 0.4f){
                attack1 = true;
                attack2 = false;
                attack3 = false;
                attack4 = false;
                getNextAttack = false; //为false的时候不进行随机分配，等每次cd时间启动并完成之后重新变成true
                cooldown(cd1);
            }

            if(Random.value <= 0.4f){
                attack1 = false;
                attack2 = true;
                attack3 = false;
                attack4 = false;
                getNextAttack = false;
                cooldown(cd2);
            }
            
            if(Random.value <= 0.3f && canFireMsle){
                attack1 = false;
                attack2 = false;
                attack3 = true;
                attack4 = false;
                getNextAttack = false;
                canFireMsle = false; //特殊的攻击有自己的cd
                cooldown(cd3);
                Invoke("cdMsle", cd3);
            }

            if(Random.value <= 0.0001f){
                attack1 = false;
                attack2 = false;
                attack3 = false;
                attack4 = true;
                getNextAttack = false;
                cooldown(cd4);
            }
        }

        // Mine and arc modes are not cleared after firing, so they keep rolling every step; in
        // FixedUpdate deltaTime is the fixed step, so 0.02 times a base-class attackRate of 2
        // gives a 4% chance per step, about two mines a second.
        if(attack1){
            float fireCheck = Time.deltaTime * attackRate;
            if(Random.value < fireCheck){
                mineAttack();
            }
        }

        // Same per-step chance as mines, scaled by attackRate2.
        if(attack2){
            float fireCheck = Time.deltaTime * attackRate2;
            if(Random.value < fireCheck){
                arcAttack();
            }
        }

        if(attack3){
            launchMissile();
            attack3 = false;
        }

        if(attack4){ //暂时没用
            attack4 = false;
        }
    }

    //开启新攻击方式cd
    void cooldown(float cd) {
        // Cancelling first leaves one pending beginNextRdmRound, so only the last cooldown set in
        // a roll counts.
        CancelInvoke("beginNextRdmRound");
        Invoke("beginNextRdmRound", cd);
    }

    //启动不同的攻击方式
    void beginNextRdmRound(){
        getNextAttack = true;
    }

    //随机生成地雷
    void mineAttack(){
        GameObject mineo = Instantiate(mineG0, transform.position, Quaternion.identity);
        mineo.GetComponent<Rigidbody2D>().velocity = new Vector3 (0, -mineG0.GetComponent<enemyProjectile>().speed, 0);
    }

    //追踪外形物体
    void arcAttack(){
        // Random.Range with ints excludes the upper bound, so rdm is 0, 1 or 2 and the shot drifts
        // left, straight or right at one unit per second.
        float[] direction = new float []{-1f, 0f, 1f};
        int rdm = Random.Range(0,direction.Length);
            GameObject arcO = Instantiate(arcGO, transform.position, Quaternion.identity);
            arcO.GetComponent<Rigidbody2D>().velocity = new Vector3 (direction[rdm], -arcGO.GetComponentInChildren<enemyProjectile>().speed, 0);
            // Half the shots spin the opposite way by negating the Rotation component's rate.
            if(Random.value <= 0.5f){
                arcO.GetComponent<Rotation>().rotDegressPerSec *= -1;
            }
    }
    //发射散弹
    void launchMissile(){
        // Cases 0, 1 and 2 come with equal odds; each spawns smoke and a missile at its pod,
        // turned 90, 270 or 180 degrees about z, and a warning at y -9.75 with x 0, 10 or 5.
        switch (Random.Range(0, 3)){
            case 0:
                Instantiate(smoke, pod1.transform.position, Quaternion.identity);
                Instantiate(msleG01, pod1.transform.position, Quaternion.Euler(new Vector3(0, 0, 90)));
                Instantiate(warning4, new Vector2(0, -9.75f), Quaternion.identity);
                break;
            case 1:
                Instantiate(smoke, pod2.transform.position, Quaternion.identity);
                Instantiate(msleG02, pod2.transform.position, Quaternion.Euler(new Vector3(0, 0, 270)));
                Instantiate(warning4, new Vector2(10, -9.75f), Quaternion.identity);
                break;
            case 2:
                Instantiate(smoke, pod3.transform.position, Quaternion.identity); 
                Instantiate(msleG03, pod3.transform.position, Quaternion.Euler(new Vector3(0, 0, 180)));
                Instantiate(warning4, new Vector2(5, -9.75f), Quaternion.identity);
                break;
        }
    }
    //冷却散弹导弹
    void cdMsle(){
        canFireMsle = true;
    }
}
