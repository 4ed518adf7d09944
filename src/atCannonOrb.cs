/*
 * Fires a volley every cd seconds, one shot per origin: origin i gets rotation angles[i] and
 * horizontal speed dirs[i], with the projectile's own speed downward.
 */
using UnityEngine;

public class atCannonOrb : MonoBehaviour {
    public GameObject shotGO;
    public GameObject[] origins;
    public Vector3[] angles;
    public float cd;

    int ctr;
    bool canAttack;
    float[] dirs = new float[] { -11f, -6f, -1f, 1f, 6f, 11f };

	// Use this for initialization
	void Start () {
        canAttack = true;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
        if (canAttack)
            cannonAttack();
	}

    void cannonAttack() {
        ctr = 0;
        canAttack = false;
        Invoke("refreshCannons", cd);
        // angles needs as many entries as origins, and dirs holds six, so more than six origins
        // would index past it.
        foreach (GameObject item in origins) {
            GameObject shot = Instantiate(shotGO, new Vector2(item.transform.position.x, item.transform.position.y), Quaternion.Euler(angles[ctr]));
            shot.GetComponent<Rigidbody2D>().velocity = new Vector3(dirs[ctr], -shot.GetComponent<enemyProjectile>().speed, 0);
            ctr += 1;
        }
    }

    void refreshCannons() {
        canAttack = true;
    }
}
