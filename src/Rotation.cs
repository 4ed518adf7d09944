using UnityEngine;

public class Rotation : MonoBehaviour
{
    public float rotDegressPerSec;

    // Update is called once per frame
    void Update()
    {
        // Scaling by deltaTime keeps the spin at the same degrees per second regardless of frame
        // rate.
        gameObject.transform.Rotate(Vector3.forward * rotDegressPerSec * Time.deltaTime);
    }
}
