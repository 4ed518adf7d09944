using UnityEngine;

public class basicSpawner : MonoBehaviour {

    public GameObject[] units;

    /* each unit should have enemy or boss
        configurations, with its AI set accordingly */
    public Vector2 location;

    /* this script's purpose it to spawn a unit based in
        the player's current zone config, and set the position
        so it can start following its path fluidly */

    private PlayerManager playerManager;
    private lifesManager lifeManager;

	void Start () {
        playerManager = FindObjectOfType<PlayerManager>();
        lifeManager = FindObjectOfType<lifesManager>();
        // The units array is indexed by nextZone, so it needs one entry for every zone index that
        // can occur.
        Instantiate(units[playerManager.nextZone],
            location, Quaternion.identity);

        lifeManager.refillLives();
	}
}
