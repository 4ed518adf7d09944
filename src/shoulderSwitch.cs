/*
 * Keeps inactiveShoulder in the opposite state to activeShoulder every step, so switching off one
 * shows the other.
 */
using UnityEngine;

public class shoulderSwitch : MonoBehaviour {
    public GameObject activeShoulder;
    public GameObject inactiveShoulder;
	
	// Update is called once per frame
	void FixedUpdate () {
        if (activeShoulder.activeSelf) {
            activeShoulder.SetActive(true);
            inactiveShoulder.SetActive(false);
        }
        else {
            activeShoulder.SetActive(false);
            inactiveShoulder.SetActive(true);
        }
    }
}
