using UnityEngine;

/// <summary>
/// Frees its children so they keep existing in the scene, then removes the now-empty parent.
/// </summary>
public class detach : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		transform.DetachChildren();
		
		Destroy (gameObject);
	}

}
