using UnityEngine;

public class isDestructible : MonoBehaviour {
    
    // used when intantiating pickups so they can be instantiated without being destroyed first
}
