/*
 * Moves a wheel from its spawn point to a fixed turning point, waits duration seconds, then sends
 * it back and destroys it. stay swaps both targets for far points, so the same x checks end the
 * return trip.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class moveWheel : MonoBehaviour{
    
    public float duration;	//用于设置移动暂停的时间几点
    public float speed; //用于设置移动速度
    public bool right; //检查是否方向朝右
    private Vector2 startPos; //用来在移动到目标之后返回当前位置以消除
    public bool move; //用于表示是否应该移动
    public bool goBack; //用于表示是否应该返回初始位置
    private Vector2 rightTarget = new Vector2 (0f, 6f); //用来报导目标从左往右移动
    private Vector2 leftTarget = new Vector2 (20f, 6f); //用来报导目标从右往左移动

    private void Start() {
        startPos = transform.position; //初始化初始位置
        goBack = false; //最开始不返回
        move = true; //最开始可以移动
    }

    void FixedUpdate() {
        if(right){ //如果是向右发射
            moveRight();
        } else { //如果是向左发射
            moveLeft();
        }
    }
    void moveRight(){
        if(move == true){
        transform.position = Vector2.MoveTowards(transform.position, rightTarget, speed*Time.deltaTime); //使用插值来慢慢移动到终点
            // Reaching x 0 happens once, since move is cleared in the same step, so stay is
            // scheduled only once.
            if(transform.position.x >= rightTarget.x){ //当位置到达终点之后意味着可以返回起点
                move = false; //便不再向终点移动
                Invoke("stay", duration); //开始计时
            }
        }
        if(goBack == true){
            transform.position = Vector2.MoveTowards(transform.position, startPos, speed*Time.deltaTime); //使用插值来慢慢移动到起点
            // After stay, rightTarget.x is -12, so a wheel spawned at x -12 is destroyed when it
            // gets back there.
            if(transform.position.x <= rightTarget.x){
                Destroy(gameObject);
            }
        }
    }
    void moveLeft(){
        if(move == true){
            transform.position = Vector2.MoveTowards(transform.position, leftTarget, speed*Time.deltaTime);
            if(transform.position.x <= leftTarget.x){
                move = false;
                Invoke("stay", duration);
            }
        }
        
        if(goBack == true){
            transform.position = Vector2.MoveTowards(transform.position, startPos, speed*Time.deltaTime);
            // Mirror case: after stay, leftTarget.x is 32, so a wheel returning from x 20 is
            // destroyed on reaching 32.
            if(transform.position.x >= leftTarget.x){
                Destroy(gameObject);
            }
        }
    }

    void stay(){ 
        rightTarget = new Vector2 (-12f, 6f);
        leftTarget = new Vector2 (32f, 6f);
        goBack = true;
    }
}
