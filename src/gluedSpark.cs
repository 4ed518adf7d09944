/*
 * Raises timedLife's lifeTime to 6 seconds when upgraded, running in Awake, which Unity calls
 * before any component's Start.
 */
using UnityEngine;

public class gluedSpark : MonoBehaviour {

	public bool upgraded;
	public int upgID;
	
	WpnDataManager wpnDataManager;

	// Use this for initialization
	void Awake () {
		wpnDataManager = FindObjectOfType<WpnDataManager>();
		
		upgraded = wpnDataManager.spcUpgrades[upgID];
		
		if (upgraded) {
			GetComponent<timedLife>().lifeTime = 6f;
		}
	}
}
