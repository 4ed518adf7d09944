/*
 * Destroys the whole GameObject of anything that enters this object's 2D trigger.
 */
using UnityEngine;

public class Shredder : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D collision){
        Destroy(collision.gameObject);
    }
}
