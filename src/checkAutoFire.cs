/*
 * Activates the regular or the automatic fire object from the saved fire mode: 1 selects regular,
 * 2 selects automatic, and any other value leaves both objects as they were.
 */
using UnityEngine;

public class checkAutoFire : MonoBehaviour
{
    public GameObject regularFire;
    public GameObject autoFire;
    
    PlayerManager playerManager;

    // Start is called before the first frame update
    void Start()
    {
        playerManager = FindObjectOfType<PlayerManager>();
        checkFireMode();
    }

    void checkFireMode()
    {
        if(PlayerPrefsManager.GetFireMode() == 1)
        {
            regularFire.SetActive(true);
            autoFire.SetActive(false);
        }
        else if(PlayerPrefsManager.GetFireMode() == 2)
        {
            regularFire.SetActive(false);
            autoFire.SetActive(true);
        }
    }
}
