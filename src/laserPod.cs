/*
 * Moves one laser pod for the boss atBP01, which it finds at Start and reports back to when a move
 * ends. A sweep slides the pod to x = 10 and back to its start x. A rotation turns the pod about z
 * until the quaternion's z reaches 0.35 or -0.35, then turns it back to 0. The beam stays on for
 * the whole move. Callers start a move through goRight, goLeft, rotateLeftPod or rotateRightPod,
 * and the refresh methods reset the flags and hand control back to the boss.
 */
using UnityEngine;

public class laserPod : MonoBehaviour {

	public GameObject beam;
	public bool move;
	public bool moveRight;
	public bool targetReached;
	public bool rotate;
	public bool rotateFromLeft;
	public bool rotationReached;
	public float moveSpeed;
	public float rotationDelta;

	private GameObject boss;
	/// <summary>
	/// Start x, read once in Start; a sweep ends when the pod returns here.
	/// </summary>
	private float originX;
	/// <summary>
	/// Set to 10 in Start; the sweep turns around when the pod reaches this x.
	/// </summary>
	private float center;

	void Start () {
		move = false;
		moveRight = false;
		targetReached = false;
		rotate = false;
		rotateFromLeft = false;
		rotationReached = false;
		center = 10f;
		originX = transform.position.x;

		boss = FindObjectOfType<atBP01>().gameObject;
	}
	
	void FixedUpdate() {
		if(move) {
			if(moveRight) {
				// Moving right assumes the pod starts left of center. targetReached flips once the
				// pod reaches center and stays set until refreshSweep.
				if(transform.position.x >= center) { targetReached = true; }
				if(!targetReached) { transform.position = Vector3.MoveTowards(transform.position, new Vector2(center, transform.position.y), moveSpeed * Time.deltaTime); }
				else {
					// MoveTowards stops exactly at originX, so the check below is met on arrival.
					transform.position = Vector3.MoveTowards(transform.position, new Vector2(originX, transform.position.y), moveSpeed * Time.deltaTime);
					if(transform.position.x <= originX) {
							refreshSweep();
						}
				}
			}
			else {
				if(transform.position.x <= center) { targetReached = true; }
				if(!targetReached) { transform.position = Vector3.MoveTowards(transform.position, new Vector2(center, transform.position.y), moveSpeed * Time.deltaTime); }
				else {
					transform.position = Vector3.MoveTowards(transform.position, new Vector2(originX, transform.position.y), moveSpeed * Time.deltaTime);
					if(transform.position.x >= originX) {
							refreshSweep();
						}
				}
			}
		}
		if(rotate) {
			if(rotateFromLeft) {
				// localRotation.z is the quaternion component, not degrees; 0.35 is about 41
				// degrees, since 2 × asin(0.35) ≈ 41.
				if(transform.localRotation.z >= 0.35) { rotationReached = true; }
				// Rotate takes degrees, so rotationDelta is in degrees per second.
				if(!rotationReached) { gameObject.transform.Rotate(Vector3.forward * rotationDelta * Time.deltaTime); }
				else {
					gameObject.transform.Rotate(Vector3.forward * -rotationDelta * Time.deltaTime);
					if(transform.localRotation.z <= 0f) {
						refreshRotation();
					}
				}
			}
			else {
				if(transform.localRotation.z <= -0.35) { rotationReached = true; }
				if(!rotationReached) { gameObject.transform.Rotate(Vector3.forward * -rotationDelta * Time.deltaTime); }
				else {
					gameObject.transform.Rotate(Vector3.forward * rotationDelta * Time.deltaTime);
					if(transform.localRotation.z >= 0f) {
						refreshRotation();
					}
				}
			}
		}
	}

	public void goRight() {
		move = true;
		moveRight = true;

		beam.SetActive(true);
	}

	public void goLeft() {
		move = true;
		moveRight = false;

		beam.SetActive(true);
	}
	public void rotateLeftPod() {
		rotate = true;
		rotateFromLeft = true;

		beam.SetActive(true);
	}
	public void rotateRightPod() {
		rotate = true;
		rotateFromLeft = false;

		beam.SetActive(true);
	}

	void refreshSweep() {
		moveRight = false;
		move = false;
		targetReached = false;
		beam.SetActive(false);

		// The check and the try/catch keep the pod from throwing if the boss is gone mid-sweep.
		if(boss && boss.GetComponent<atBP01>()) {
            try {
                // A finished sweep calls refreshCornerSweep, which unlocks the boss's corner
                // sweep.
                boss.GetComponent<atBP01>().refreshCornerSweep();
            }
            catch {
                Debug.LogWarning("Main boss is already destroyed");
            }
        }
	}

	void refreshRotation() {
        rotateFromLeft = false;
		rotate = false;
		rotationReached = false;
		beam.SetActive(false);

        try {
            if (boss.GetComponent<atBP01>())
            {
                // A finished rotation unlocks the boss's side sweep.
                boss.GetComponent<atBP01>().refreshSideSweep();
            }
        }
        catch{
            Debug.LogWarning("Main boss is already destroyed");
        }
    }

}
