/*
 * Shows speedGO beside this object 0.75 seconds after start when the special upgrade at upgID is
 * owned. The 15% speed gain itself comes from MoveShip, which reads index 22 rather than upgID.
 */
using UnityEngine;

public class KineticDrive : MonoBehaviour {

	public GameObject speedGO;
	public bool upgraded; //see if the upgrade is bought
	public int upgID;

	private WpnDataManager wpnDataManager;
	private PlayerManager playerManager;

	// Use this for initialization
	void Start () {

		wpnDataManager = FindObjectOfType<WpnDataManager>();
		playerManager = FindObjectOfType<PlayerManager>();

		upgraded = wpnDataManager.spcUpgrades[upgID];

		Invoke ("displayIcon", 0.75f);
	}

	void displayIcon () {

		if (upgraded) {
			
			// Unlike the other indicators, this one sits 0.5 to the left.
			GameObject temp = Instantiate (speedGO, new Vector2(transform.position.x-0.5f, transform.position.y+0.5f), Quaternion.identity);
			temp.transform.parent = transform;

		}

	}
}
