/*
 * Spawns unit once at the world position location when this component starts.
 */
using UnityEngine;

public class spawnAtPos : MonoBehaviour
{
    public GameObject unit;
    public Vector2 location;

    void Start()
    {
        Instantiate(unit, location, Quaternion.identity);
    }
}
