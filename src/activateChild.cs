/*
 * Makes a breakable object that counts hits from player projectiles and, once hp drops to zero or,
 * with heightTriggered set, once it falls to triggerHeight, hides itself with invisColor, turns on
 * childObj and destroys itself killTime seconds later.
 */
using UnityEngine;

public class activateChild : MonoBehaviour{
    public int hp; //用于决定需要打击次数
    public GameObject childObj; //用于决定要激活的物件
    public Color invisColor; //用来使得父物体隐形
    public float killTime; //用于设置生成物存活时间
    public float triggerHeight; //用于设置碰撞的高度，到达该高度也会使父物体生成激活子物体
    public bool heightTriggered; //用于决定要不要通过高度来激活子物体
    private bool exploded; 
    void Start() {
        exploded = false;
    }
    void Update() {
        if(hp <= 0 && exploded == false){ //当受到一定的点数的损伤时，生成子物体
            activate();
        }
        if(heightTriggered == true){ //当需要高度触发时，监视自己当前位置以便检查是否到达触发高度
            if(gameObject.transform.position.y <= triggerHeight && exploded == false){ //当下落到一定的高度之后，生成子物体
                activate();
            }
        }
    }

    void activate(){ 
        gameObject.GetComponent<SpriteRenderer>().color = invisColor;
        childObj.SetActive(true);
        // Setting exploded stops Update from calling activate again on later frames, which would
        // queue another killMe each time.
        exploded = true;
        Invoke("killMe", killTime);
    }
    void killMe(){
        Destroy(gameObject);
    }
    void OnTriggerEnter2D(Collider2D collision) { //碰撞侦测
        if(collision.gameObject.GetComponent<playerProjectile>()){
            hp -= 1;
            Destroy(collision.gameObject);
        }
    }
}
