/*
 * Moves a projectile first to target at its own speed, then to one of three follow-up points
 * chosen at random in Start, each with its own color. The centre choice also switches on
 * scaleObject and timedFade once, so the flare grows and fades while it drifts.
 */
using UnityEngine;

public class flare : MonoBehaviour {
    public Vector3 target;
    public Vector3 ltarget;
    public Vector3 rtarget;
    public Vector3 ctarget;
    public Color color1;
    public Color color2;
    public Color color3;
    public float horizontalSpeed;
    bool targetReached;
    bool moveLeft;
    bool moveRight;
    bool stayCenter;
    bool isEnlarging;
    int rdm;

	void Start () {
        targetReached = false;
        // Random.Range with ints excludes the upper bound, so rdm is 0, 1 or 2 and the default
        // case is never taken.
        rdm = Random.Range(0, 3);

        switch (rdm) {
            case 0:
                GetComponent<SpriteRenderer>().color = color1;
                moveLeft = true;
                break;
            case 1:
                GetComponent<SpriteRenderer>().color = color2;
                moveRight = true;
                break;
            case 2:
                GetComponent<SpriteRenderer>().color = color3;
                stayCenter = true;
                break;

            default:
                break;
        }
	}
	
	void FixedUpdate () {
        // 1st position
		if (!targetReached) {
            transform.position = Vector3.MoveTowards(transform.position, target, GetComponent<enemyProjectile>().speed * Time.deltaTime);
            // Exact comparison works because MoveTowards returns target itself once it is within
            // one step.
            if (transform.position == target) {
                targetReached = true;
            }
        }
        // 2nd position
        if (targetReached) {
            if (moveLeft) {
                transform.position = Vector3.MoveTowards(transform.position, ltarget, horizontalSpeed * Time.deltaTime);
            }
            else if (moveRight) {
                transform.position = Vector3.MoveTowards(transform.position, rtarget, horizontalSpeed * Time.deltaTime);
            }
            else if (stayCenter) {
                transform.position = Vector3.MoveTowards(transform.position, ctarget, horizontalSpeed * Time.deltaTime);
                enlarge();
            }
        }
	}

    void enlarge() {
        if (!isEnlarging) {
            isEnlarging = true;
            GetComponent<scaleObject>().enabled = true;
            GetComponent<timedFade>().enabled = true;
        }
    }
}
