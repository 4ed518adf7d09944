/*
 * Replaces its object with one explosion prefab drawn at sorting order 1. enHealth calls
 * genExplosion on a simple death.
 */
using UnityEngine;

public class simpleExplosion : MonoBehaviour {

    public GameObject explosionGO;

    public void genExplosion() {
        GameObject explosion = Instantiate(explosionGO,
            this.transform.position, Quaternion.identity);

        explosion.GetComponent<Renderer>().sortingOrder = 1;

        Destroy(gameObject);
    }

}
