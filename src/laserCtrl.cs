/*
 * When the atBF01 boss enters this trigger, it ends the boss's edge sweep, sends it toward center
 * with its laser on and activates the center object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class laserCtrl : MonoBehaviour{
    public GameObject center; //指向中心物体
    public bool stopLaser; //检测激光是否需要停止
    private void OnTriggerEnter2D(Collider2D collision) {
        if(collision.gameObject.GetComponent<atBF01>()){//当目标为boss后停止运动
            center.gameObject.SetActive(true);
            collision.gameObject.GetComponent<atBF01>().moveR = false;
            collision.gameObject.GetComponent<atBF01>().moveL = false;
            collision.gameObject.GetComponent<atBF01>().moveC = true;
            collision.gameObject.GetComponent<atBF01>().laserG0.SetActive(true);
            // With stopLaser set, the same contact undoes all of that: no sweep, laser hidden,
            // horizontal movement back on and center hidden again.
            if(stopLaser == true){
                collision.gameObject.GetComponent<atBF01>().moveC = false;
                collision.gameObject.GetComponent<atBF01>().laserG0.SetActive(false);
                collision.gameObject.GetComponent<horizontalMove>().canMove = true;
                center.gameObject.SetActive(false);
            }
        }
    }
}
