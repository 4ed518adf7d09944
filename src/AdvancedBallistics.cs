/*
 * Checks at start whether the special upgrade at index upgID is owned and, if so, shows an
 * indicator object beside this object.
 */
using UnityEngine;

public class AdvancedBallistics : MonoBehaviour {

	public GameObject textGO;
	public bool upgraded; //see if the upgrade is bought
	public int upgID;
	
	private WpnDataManager wpnDataManager;
	private PlayerManager playerManager;

	// Use this for initialization
	void Start () {

		wpnDataManager = FindObjectOfType<WpnDataManager>();
		playerManager = FindObjectOfType<PlayerManager>();

		upgraded = wpnDataManager.spcUpgrades[upgID];

		// Ownership is read now, but the icon spawns only after the 0.75-second delay.
		Invoke ("displayIcon", 0.75f);
	}

	void displayIcon () {

		if (upgraded) {
			
			// Placed 0.75 right and 0.5 above, then parented so it follows this object.
			GameObject temp = Instantiate (textGO, new Vector2(transform.position.x+0.75f, transform.position.y+0.5f), Quaternion.identity);
			temp.transform.parent = transform;

		}

	}
}
