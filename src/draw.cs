/*
 * Draws a wire sphere of radius 1 at this object's position in the editor.
 */
using UnityEngine;

public class draw : MonoBehaviour {

	void OnDrawGizmos () {

		Gizmos.DrawWireSphere(transform.position, 1);

	}

}
