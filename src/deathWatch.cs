/*
 * Waits until both ships are destroyed, reports the zone result once, then removes itself.
 */
using UnityEngine;

public class deathWatch : MonoBehaviour
{
    public GameObject ship1, ship2;

    ZoneManager zoneManager;
    PlayerManager playerManager;

    void Start()
    {
        zoneManager = FindObjectOfType<ZoneManager>();
        playerManager = FindObjectOfType<PlayerManager>();
    }

    void FixedUpdate()
    {
        // Destroyed objects compare equal to null, and destroying this object stops further
        // checks, so the zone update runs once.
        if (ship1 == null && ship2 == null)
        {
            updateZoneStatus();
            Destroy(this.gameObject);
        }
    }

    void updateZoneStatus()
    {
        // Game type 1 clears the tier for the next zone; any other type sets that zone's status to
        // 3.
        if (playerManager.gameType == 1)
        {
            zoneManager.clearTier(playerManager.nextZone);
        }
        else
        {
            zoneManager.updateStatus(playerManager.nextZone, 3);
        }
    }
}
