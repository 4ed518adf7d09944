using UnityEngine;

/// <summary>
/// Marker type so OrbDisablerB can find the blue shoulder with FindObjectOfType.
/// </summary>
public class OrbBlue : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
