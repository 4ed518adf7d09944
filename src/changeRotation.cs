/*
 * Snaps the rotation of any object carrying canChangeRotation to the set Euler angles when it
 * enters this trigger.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class changeRotation : MonoBehaviour{
    public Vector3 rotation; //用于决定需要转向的方向
    void OnTriggerEnter2D (Collider2D collision) { //侦测碰撞
        if(collision.gameObject.GetComponent<canChangeRotation>()){
            collision.gameObject.transform.eulerAngles = rotation; //改变目标的倾角
        }
    }
}
