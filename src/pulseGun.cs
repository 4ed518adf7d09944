/*
 * Turns on the halo child in Start when the special upgrade at upgID is owned; otherwise the halo
 * keeps its placed state.
 */
using UnityEngine;

public class pulseGun : MonoBehaviour {

	public GameObject halo;
	public bool upgraded;
	public int upgID;
	
	WpnDataManager wpnDataManager;

	// Use this for initialization
	void Start () {
		wpnDataManager = FindObjectOfType<WpnDataManager>();
		
		upgraded = wpnDataManager.spcUpgrades[upgID];
		if (upgraded) {
			halo.SetActive(true);
		}
	}

}
