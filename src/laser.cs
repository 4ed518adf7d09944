/*
 * Enables the subLasers child in Start when the special upgrade at upgID is owned; otherwise the
 * child keeps its placed state.
 */
using UnityEngine;

public class laser : MonoBehaviour {

	public GameObject subLasers;
	
	public bool upgraded;
	public int upgID;
	
	WpnDataManager wpnDataManager;

	// Use this for initialization
	void Start () {
		wpnDataManager = FindObjectOfType<WpnDataManager>();
		
		upgraded = wpnDataManager.spcUpgrades[upgID];
		if (upgraded) {
			subLasers.SetActive(true);
		}
	}

}
