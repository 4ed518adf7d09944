/*
 * Scales a projectile's damage down by dmgRatio and rounds up, so damage 10 with ratio 3 gives 4.
 */
using UnityEngine;

public class dmgMod : MonoBehaviour {

	public float dmgRatio;

	// Use this for initialization
	void Start () {
		Invoke ("adjustDmg", 0.1f);
	}
	
	void adjustDmg () {
		GetComponent<playerProjectile>().damage = Mathf.Ceil (GetComponent<playerProjectile>().damage / dmgRatio);
	}
}
