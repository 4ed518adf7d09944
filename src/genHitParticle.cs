/*
 * Spawns the hitGO effect at the position of each player projectile entering this trigger, without
 * destroying the projectile.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class genHitParticle : MonoBehaviour{
    public GameObject hitGO; //用来记录生成的粒子系统
    private void OnTriggerEnter2D(Collider2D collision) { //由于碰撞，在射弹处生成粒子系统
        if(collision.gameObject.GetComponent<playerProjectile>()){
            Instantiate(hitGO, collision.transform.position, Quaternion.identity);
        }
    }
}
