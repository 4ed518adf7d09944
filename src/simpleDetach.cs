using UnityEngine;

public class simpleDetach : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Detaching at Start leaves the object at its world position while its former parent moves
        // on or is destroyed.
        this.transform.parent = null;
    }
}
