/*
 * When upgraded, grows the object's x and y scale every physics step. In FixedUpdate,
 * Time.deltaTime equals the fixed step, so the default ratio adds 0.1 per second.
 */
using UnityEngine;

public class waveGun : MonoBehaviour {

	public bool upgraded;
	public int upgID;
	
	public Vector3 augmentRatio = new Vector3 (0.1f, 0.1f, 0);
	
	WpnDataManager wpnDataManager;

	// Use this for initialization
	void Start () {
		wpnDataManager = FindObjectOfType<WpnDataManager>();
		
		upgraded = wpnDataManager.spcUpgrades[upgID];
	}
	
	void FixedUpdate () {
		if (upgraded) {
			transform.localScale += augmentRatio * Time.deltaTime;
		}
	}
}
