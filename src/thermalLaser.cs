/*
 * Stretches the laser once in Start when upgraded, multiplying only the y scale by enlargeFactor,
 * so y 1 with factor 2 becomes 2.
 */
using UnityEngine;

public class thermalLaser : MonoBehaviour {

	public bool upgraded;
	public int upgID;
	
	public float enlargeFactor;
	
	WpnDataManager wpnDataManager;

	// Use this for initialization
	void Start () {
		wpnDataManager = FindObjectOfType<WpnDataManager>();
		
		upgraded = wpnDataManager.spcUpgrades[upgID];
		
		if (upgraded) {
			Vector3 newScale = transform.localScale;
			newScale.y *= enlargeFactor;
			transform.localScale = newScale;
		}
	}
}
