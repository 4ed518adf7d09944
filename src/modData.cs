/*
 * After 0.05 s, moves the projectile to the named layer, sets its weapon ID to realID, and has
 * playerProjectile reload its stats for that ID.
 */
using UnityEngine;

public class modData : MonoBehaviour {

	public string realLayer;
	public int realID;
	
	WpnDataManager wpnDataManager;
	
	// Use this for initialization
	void Start () {
		wpnDataManager = FindObjectOfType<WpnDataManager>();
		
		Invoke("changeData", 0.05f);
	}
	
	void changeData () {
		gameObject.layer = LayerMask.NameToLayer(realLayer);
		GetComponent<playerProjectile>().ID = realID;
		GetComponent<playerProjectile>().updateWpnStats();
	}
}
