/*
 * Turns on three shield objects as health falls to 70%, 50% and 30% of the value read at Start.
 * Shields are never turned off here, so with a maximum of 100, health 40 shows the first two.
 */
using UnityEngine;

public class shieldActivator : MonoBehaviour {
	public GameObject shield1;
	public GameObject shield2;
	public GameObject shield3;

	private float maxHealth;

	void Start() {
		maxHealth = GetComponent<enHealth>().health;
	}

	void FixedUpdate() {
		if(GetComponent<enHealth>().health <= maxHealth * 0.7f) { shield1.SetActive(true); }
		if(GetComponent<enHealth>().health <= maxHealth * 0.5f) { shield2.SetActive(true); }
		if(GetComponent<enHealth>().health <= maxHealth * 0.3f) { shield3.SetActive(true); }
	}
}
