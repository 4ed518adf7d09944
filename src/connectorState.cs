/*
 * Decides at start whether this connector stays active and, if it does, opens the zones it leads
 * to by passing those still in state 0 to ZoneManager.updateStatus with state 1. The test depends
 * on PlayerManager.gameType: type 1 follows a single recorded path, type 2 asks ZoneManager about
 * the tier.
 */
using UnityEngine;

public class connectorState : MonoBehaviour {
    public int zoneID;
    public GameObject[] nextZones;

    private ZoneManager zoneManager;
    private PlayerManager playerManager;

    private void Start()
    {
        zoneManager = FindObjectOfType<ZoneManager>();
        playerManager = FindObjectOfType<PlayerManager>();
        setState();
    }

    private void setState(){
        if (playerManager.gameType == 1)
        {
            // Both conditions are needed: a cleared zone that is not playerManager.nextZone keeps
            // its connector hidden and adds nothing to the path.
            if (zoneManager.zoneStatus[zoneID, 3] && zoneID == playerManager.nextZone)
            {
                gameObject.SetActive(true);         //If this zone has been cleared and its zoneID is the next zone simply activate connectors
                                                    //      and make status open to the next zones.
                zoneManager.path.Add(zoneID);       // Update playerPath
                enableNextZones();
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
        else if (playerManager.gameType == 2)
        {
            if (zoneManager.checkTierStatus(zoneID))
            {
                gameObject.SetActive(true);
                enableNextZones();
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }

    private void enableNextZones(){
        foreach(GameObject zone in nextZones){
            int nextZoneID = zone.GetComponent<zoneSelection>().zoneID;

            // Only zones whose flag 0 is still set are passed on, so neighbours already past that
            // state are left alone.
            if(zoneManager.zoneStatus[nextZoneID, 0]){
                zoneManager.updateStatus(nextZoneID, 1);
            }
        }
    }

    private void updateScreen(){
        FindObjectOfType<zoneSelection>().setStatus();
    }
}
