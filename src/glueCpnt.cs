using UnityEngine;

/// <summary>
/// Pins the object to a fixed local position and its starting local rotation every step, whatever the
/// parent does.
/// </summary>
public class glueCpnt : MonoBehaviour {

    public Vector3 lPos;
    Quaternion rotation;

    // Use this for initialization
    void Start () {
        rotation = transform.localRotation;
    }
	
	// Update is called once per frame
	void FixedUpdate () {
        transform.localPosition = lPos;
        transform.localRotation = rotation;
	}
}
