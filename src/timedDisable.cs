/*
 * Deactivates its object lifeTime seconds after it starts or is enabled, so each reactivation
 * schedules a fresh disable.
 */
using UnityEngine;

public class timedDisable : MonoBehaviour {
	public float lifeTime;

	void Start() {
		Invoke("disableGameObject", lifeTime);
	}
	void OnEnable() {
		Invoke("disableGameObject", lifeTime);
	}

	void disableGameObject() {
		gameObject.SetActive(false);
	}
}
