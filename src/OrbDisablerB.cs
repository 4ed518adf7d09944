/*
 * Once the assigned orb is destroyed, hides the OrbBlue shoulder and asks atBY01 to rebuild the
 * blue orb, then removes itself.
 */
using UnityEngine;

public class OrbDisablerB : MonoBehaviour {
    public GameObject orb;

    bool orderBuild;
    OrbBlue bShoulder;
    atBY01 bossY;

	// Use this for initialization
	void Start () {
        bShoulder = FindObjectOfType<OrbBlue>();
        bossY = FindObjectOfType<atBY01>();
    }
	
	// Update is called once per frame
	void FixedUpdate () {
        if(orb == null && !orderBuild) {
            // Set first because Destroy only takes effect after the current update loop, so later
            // fixed steps could otherwise repeat the request.
            orderBuild = true;
            if (bShoulder && bossY) {
                bShoulder.gameObject.SetActive(false);
                bossY.buildBlueOrb();
            }
            Destroy(gameObject);
        }
	}
}
