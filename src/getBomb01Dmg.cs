/*
 * Sets this projectile's damage once in Start, from stats row 3 at the level in upgrade column 0,
 * overwriting what playerProjectile held.
 */
using UnityEngine;

public class getBomb01Dmg : MonoBehaviour {

	WpnDataManager wpnDataManager;
	playerProjectile playerProjectile;
	
	// Use this for initialization
	void Start () {
		wpnDataManager = FindObjectOfType<WpnDataManager>();
		playerProjectile = GetComponent<playerProjectile>();
		
		getDamage();
	}
	
	void getDamage () {
		int upgLevel = wpnDataManager.msleBmbUpgrades[3,0];
		
		playerProjectile.damage = wpnDataManager.msleBombStats[3].damage[upgLevel];
	}
}
