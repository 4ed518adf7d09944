using UnityEngine;

/// <summary>
/// Marker type so OrbDisablerR can find the red shoulder with FindObjectOfType.
/// </summary>
public class OrbRed : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
