using UnityEngine;
using UnityEngine.UI;

public class Ammo : MonoBehaviour
{
    private PlayerManager playerManager;

    // Start is called before the first frame update
    void Start()
    {
        playerManager = FindObjectOfType<PlayerManager>();
    }

    // Update is called once per frame
    void Update()
    {
        GetComponent<Text>().text = "x" + playerManager.playerAmmo.ToString();

        // -1 is the value LastResortWpn sets once both ammo pools are spent. Showing "---" hides
        // the raw "x-1".
        if (playerManager.playerAmmo == -1)
        {
            GetComponent<Text>().text = "---";
        }
    }
}
