/*
 * Spawns blast at every child of each coordinates object, one group per wave with delaySecs
 * between waves, then destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class expansiveBlast : MonoBehaviour
{
    public GameObject[] coordinates;
    public GameObject blast;
    public float delaySecs;

    // Start is called before the first frame update
    public void Start()
    {
        StartCoroutine(spawn());
    }

    IEnumerator spawn()
    {
        foreach (GameObject location in coordinates)
        {
            foreach (Transform spot in location.transform)
            {
                Instantiate(blast, spot.transform.position, Quaternion.identity);
            }
            // The wait also follows the last group, e.g. 3 groups at 0.2 s spawn at 0, 0.2 and 0.4
            // s and the object is destroyed at 0.6 s.
            yield return new WaitForSeconds(delaySecs);
        }
        Destroy(gameObject);
    }
}
