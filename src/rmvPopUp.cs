/*
 * Moves this text upward over time and removes it once it has mostly faded.
 */
using UnityEngine;
using UnityEngine.UI;

public class rmvPopUp : MonoBehaviour {

	public float floatDelta;

	void Update () {

		transform.position += new Vector3 (0, floatDelta, 0) * Time.deltaTime;

		// floatDelta is in units per second; the removal cutoff is alpha 0.22.
		if (transform.GetComponent<Text>().color.a <= 0.22f) {
			Destroy (gameObject);
		}
		
	}
}
