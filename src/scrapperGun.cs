/*
 * Shows wing2 only when upgraded, and with even odds reverses the Rotation component's spin by
 * negating its degrees per second.
 */
using UnityEngine;

public class scrapperGun : MonoBehaviour {

	public GameObject wing2;
	
	public bool upgraded;
	public int upgID;
	
	WpnDataManager wpnDataManager;

	// Use this for initialization
	void Start () {
		wpnDataManager = FindObjectOfType<WpnDataManager>();
		
		upgraded = wpnDataManager.spcUpgrades[upgID];
		wing2.SetActive(false);
		if (upgraded) {
			wing2.SetActive(true);
		}
		
		if (Random.value < 0.5f) {
			GetComponent<Rotation>().rotDegressPerSec *= -1;
		}
	}
}
