/*
 * Turns this object about the z axis each fixed step and counts the steps; after maxCtr steps it
 * deactivates its parent, which also stops this script, and OnEnable resets the count for the next
 * use. With maxCtr 100 and a 0.02 s step the parent turns off after about two seconds.
 */
using UnityEngine;

public class laserRotation : MonoBehaviour {

    public float rotDegressPerSec;
    public int maxCtr;
    public bool clockWiseRotation;

    int ctr;
    Quaternion currentRotation;

    // Use this for initialization
    void Start () {
        ctr = 0;
        currentRotation = transform.localRotation;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
        if(ctr >= maxCtr) {
            if(transform.parent != null)
                transform.parent.gameObject.SetActive(false);
        }
        if (clockWiseRotation) {
            gameObject.transform.Rotate(Vector3.forward * rotDegressPerSec * Time.deltaTime);
            ctr += 1;
        }
        else {
            gameObject.transform.Rotate(Vector3.back * rotDegressPerSec * Time.deltaTime);
            ctr += 1;
        }
            
    }

    private void OnEnable() {
        ctr = 0;
        currentRotation = transform.localRotation;
    }
}
