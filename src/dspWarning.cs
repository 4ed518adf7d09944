/*
 * Draws an editor wire box, width by height, centred on the object's x and y with z at 0.
 */
using UnityEngine;

public class dspWarning : MonoBehaviour {
    public float width;
    public float height;

    void OnDrawGizmos(){
        Gizmos.DrawWireCube(new Vector3(transform.position.x, transform.position.y),
                            new Vector3(width, height));
    }
}
