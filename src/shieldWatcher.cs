/*
 * Keeps the shield active while either orb is active, and hides it only once both are inactive.
 */
using UnityEngine;

public class shieldWatcher : MonoBehaviour {
    public GameObject LOrb;
    public GameObject ROrb;
    public GameObject shield;
	
	// Update is called once per frame
	void FixedUpdate () {
        if (!LOrb.activeSelf && !ROrb.activeSelf) {
            shield.SetActive(false);
        }
        else {
            shield.SetActive(true);
        }
	}
}
