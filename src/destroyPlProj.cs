/*
 * Destroys any player projectile that enters this trigger and leaves every other object untouched.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class destroyPlProj : MonoBehaviour{
    private void OnTriggerEnter2D(Collider2D collision) { //侦测碰撞
        if(collision.gameObject.GetComponent<playerProjectile>()){ //当刺射物属性为玩家的时候消除
            Destroy(collision.gameObject);
        }
    }
}
