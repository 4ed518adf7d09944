/*
 * Holds the bomb settings that FireBomb reads in its Start; deployBomb spawns the bomb prefab at
 * this object's position with no rotation.
 */
using UnityEngine;

public class playerBomb : MonoBehaviour {
	
	public GameObject bomb;
	public float cooldown;
	
	public int fireSnd;
	public int noAmmoSnd;
	
	public void deployBomb () {
		Instantiate (bomb, transform.position, Quaternion.identity);
	}
	
	public int getFireSnd () {
		return fireSnd;
	}
	
	public int getNoAmmoSnd () {
		return noAmmoSnd;
	}
	
	public float getCooldown () {
		return cooldown;
	}
}
