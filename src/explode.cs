/*
 * Blows up on contact with the player ship or a triggerExplosion object: it spawns the explosion
 * prefab at its own position, then destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class explode : MonoBehaviour{
    public GameObject explosion; //用于记录爆炸粒子系统
    private void OnTriggerEnter2D(Collider2D collision) {
        if(collision.gameObject.GetComponent<PlayerShip>() || collision.gameObject.GetComponent<triggerExplosion>()){ //当目标为玩家或者可被触发的爆炸物之后产生爆炸
            Instantiate(explosion, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }
}
