/*
 * Half a second after start, reveals the final zone and its connectors when every zoneStatus row
 * except the last is cleared, then marks zone 24 as open.
 */
using UnityEngine;

public class lastTier : MonoBehaviour
{
    public GameObject lastZone;
    public GameObject lastConnectors;

    private ZoneManager zoneManager;
    private bool unlock;

    // Use this for initialization
    void Start()
    {
        zoneManager = FindObjectOfType<ZoneManager>();
        Invoke("unlockLastBoss", 0.5f);
    }

    private void unlockLastBoss(){      // Unlock the lastBoss if all previous zones are cleared. Else do nothing.
        unlock = true;

        // The -1 leaves the last row out, so the final zone's own status cannot block its unlock.
        for (int i = 0; i < zoneManager.zoneStatus.GetLength(0)-1; i++){
            if(!zoneManager.zoneStatus[i, 3]){
                unlock = false;
            }
        }

        if(unlock){
            lastZone.SetActive(true);
            lastConnectors.SetActive(true);

            zoneManager.zoneStatus[24, 0] = false;
            zoneManager.zoneStatus[24, 1] = true;
        }
    }
}
