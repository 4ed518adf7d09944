/*
 * Once the atBT01 boss's y minus this object's y drops to minDistance or less, makes the first
 * leftWing or rightWing sprite found opaque with alpha 1. Checking starts one second after Start.
 */
using UnityEngine;

public class wingRestore : MonoBehaviour {
    public float minDistance;
    public bool rightWing;
    private GameObject parentShip;
    private bool trackDistance;

    void Start () {
        parentShip = FindObjectOfType<atBT01>().gameObject;
        trackDistance = false;
        Invoke("beginTracking", 1.0f);
	}

    private void beginTracking() {
        trackDistance = true;
    }
	
	void FixedUpdate () {
        if (trackDistance)
        {
            // Boss at y 6 and wing at y 4.5 give 1.5, which restores with minDistance 2; the check
            // repeats every tick after that.
            if (parentShip.transform.position.y - transform.position.y <= minDistance)
            {
                if(rightWing)
                {
                    if (FindObjectOfType<rightWing>())
                    {
                        FindObjectOfType<rightWing>().gameObject.GetComponent<SpriteRenderer>().color = new Vector4(255, 255, 255, 1); ;
                    }
                }
                else
                {
                    if (FindObjectOfType<leftWing>())
                    {
                        FindObjectOfType<leftWing>().gameObject.GetComponent<SpriteRenderer>().color = new Vector4(255, 255, 255, 1); ;
                    }
                }
            }
        }
	}
}
