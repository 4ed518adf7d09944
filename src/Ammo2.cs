using UnityEngine;
using UnityEngine.UI;

public class Ammo2 : MonoBehaviour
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
        GetComponent<Text>().text = "x" + playerManager.playerSecAmmo.ToString();

        // -1 marks the secondary pool as exhausted after LastResortWpn swaps to the basic shot, so
        // "---" replaces "x-1".
        if (playerManager.playerSecAmmo == -1)
        {
            GetComponent<Text>().text = "---";
        }
    }
}
