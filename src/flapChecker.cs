/*
 * Turns on the flap object for the selected ship: activePlayer 1 shows rFlaps, 2 shows gFlaps, and
 * any other value, not only 3, shows bFlaps.
 */
using UnityEngine;

public class flapChecker : MonoBehaviour
{
    public GameObject rFlaps;
    public GameObject gFlaps;
    public GameObject bFlaps;

    PlayerManager playerManager;
    
    // Start is called before the first frame update
    void Start()
    {
        playerManager = FindObjectOfType<PlayerManager>();

        if(playerManager.activePlayer==1)
        {
            rFlaps.SetActive(true);
        }
        else if(playerManager.activePlayer==2)
        {
            gFlaps.SetActive(true);
        }
        else
        {
            bFlaps.SetActive(true);
        }
    }
}
