/*
 * Turns secondGroup off, then back on only if upgraded, so its state follows the upgrade whatever
 * the prefab had.
 */
using UnityEngine;

public class particleGun : MonoBehaviour {
	
	public GameObject secondGroup;
	
	public bool upgraded;
	public int upgID;
	
	WpnDataManager wpnDataManager;

	// Use this for initialization
	void Start () {
		wpnDataManager = FindObjectOfType<WpnDataManager>();
		
		upgraded = wpnDataManager.spcUpgrades[upgID];
		secondGroup.SetActive(false);
		if (upgraded) {
			secondGroup.SetActive(true);
		}
	}
}
