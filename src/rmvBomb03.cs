/*
 * Destroys the whole GameObject, not just this component, when removeExplosions is called.
 */
using UnityEngine;

public class rmvBomb03 : MonoBehaviour {

	public void removeExplosions () {
		Destroy (gameObject);
	}
}
