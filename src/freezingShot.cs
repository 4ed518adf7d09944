/*
 * Holds freeze settings that other code reads through the getters. When the special upgrade is
 * owned, Start triples freezeTime, so 2 seconds becomes 6.
 */
using UnityEngine;

public class freezingShot : MonoBehaviour {

	public float freezeTime;
	public float freezeSpeed;
	public Color freezeColor;
	
	public bool upgraded;
	public int upgID;
	
	WpnDataManager wpnDataManager;

	// Use this for initialization
	void Start () {
		wpnDataManager = FindObjectOfType<WpnDataManager>();
		
		upgraded = wpnDataManager.spcUpgrades[upgID];
		
		if (upgraded) {
			freezeTime *= 3f;
		}
	}
	
	public float getFreezeSpeed () {
		return freezeSpeed;
	}
	
	/// <summary>
	/// Returns the unscaled value if read before Start has run.
	/// </summary>
	public float getFreezeTime () {
		return freezeTime;
	}
	
	public Color getFreezeColor () {
		return freezeColor;
	}
}
