/*
 * Once the assigned orb is destroyed, hides the OrbRed shoulder and asks atBY01 to rebuild the red
 * orb, then removes itself.
 */
using UnityEngine;

public class OrbDisablerR : MonoBehaviour {
    public GameObject orb;

    bool orderBuild;
    OrbRed rShoulder;
    atBY01 bossY;

    // Use this for initialization
    void Start () {
        rShoulder = FindObjectOfType<OrbRed>();
        bossY = FindObjectOfType<atBY01>();
    }
	
	// Update is called once per frame
	void FixedUpdate () {
        if(orb == null && !orderBuild) {
            // Set first because Destroy only takes effect after the current update loop, so later
            // fixed steps could otherwise repeat the request.
            orderBuild = true;
            if (rShoulder && bossY) {
                rShoulder.gameObject.SetActive(false);
                bossY.buildRedOrb();
            }
            Destroy(gameObject);
        }
	}
}
