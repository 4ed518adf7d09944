using UnityEngine;

public class destroyMsle : MonoBehaviour
{
    public float criticalHeight;

    void FixedUpdate()
    {
        // Removes the missile once it reaches criticalHeight, so it cannot climb forever.
        if (this.transform.position.y >= criticalHeight)
            Destroy(gameObject);
    }
}
