/*
 * Draws a wire sphere of radius 0.5 at the object's position in the scene view.
 */
using UnityEngine;

public class DrawGizmo : MonoBehaviour {

    void OnDrawGizmos(){
        Gizmos.DrawWireSphere(transform.position, 0.5f);
    }
}
