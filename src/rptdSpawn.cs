/*
 * Spawns copies of GO at this position every spawnDelay seconds while the component is enabled,
 * with the first one delay after enabling.
 */
using UnityEngine;

public class rptdSpawn: MonoBehaviour
{
    public GameObject GO;
    public float spawnDelay;

    void Start()
    {
        // Start follows OnEnable, which has already scheduled the spawning.
        if (!IsInvoking("spawnGo")) InvokeRepeating("spawnGo", spawnDelay, spawnDelay);
    }

    private void spawnGo()
    {
        Instantiate(GO, transform.position, Quaternion.identity);
    }

    private void OnDisable()
    {
        // Cancelling on disable lets OnEnable restart the schedule without doubling it.
        CancelInvoke("spawnGo");
    }

    private void OnEnable()
    {
        InvokeRepeating("spawnGo", spawnDelay, spawnDelay);
    }
}
