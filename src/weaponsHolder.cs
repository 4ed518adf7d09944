/*
 * Shows the player's two equipped weapons on eight Image slots, four per weapon, using
 * PlayerManager's playerWpn1 and playerWpn2 as indexes into weapons. setGenericImages can then
 * replace the first weapon's four slots with the last sprite in the array, leaving the second
 * weapon's slots untouched.
 */
using UnityEngine;
using UnityEngine.UI;

public class weaponsHolder : MonoBehaviour {
    public GameObject wpn1A;                        //Allelsmode
    public GameObject wpn1B;
    public GameObject wpn2A;                        //AllelsMode
    public GameObject wpn2B;
    public GameObject awpn1A;
    public GameObject awpn1B;
    public GameObject awpn2A;
    public GameObject awpn2B;

    public Sprite[] weapons;            //Update and create the sprites

    private PlayerManager playerManager;

    private void Start()
    {
        findPlayer();
        updateWpnPics();
    }

    private void findPlayer(){
        playerManager = FindObjectOfType<PlayerManager>();
    }

    private void updateWpnPics(){                           //Allelsmode && Cascade && Brute && Bomb
        // The weapon indexes are used directly, so weapons needs more entries than the highest
        // index a player can equip.
        wpn1A.GetComponent<Image>().sprite = weapons[(playerManager.playerWpn1)];
        wpn1B.GetComponent<Image>().sprite = weapons[(playerManager.playerWpn1)];

        wpn2A.GetComponent<Image>().sprite = weapons[(playerManager.playerWpn2)];
        wpn2B.GetComponent<Image>().sprite = weapons[(playerManager.playerWpn2)];

        awpn1A.GetComponent<Image>().sprite = weapons[(playerManager.playerWpn1)];
        awpn1B.GetComponent<Image>().sprite = weapons[(playerManager.playerWpn1)];

        awpn2A.GetComponent<Image>().sprite = weapons[(playerManager.playerWpn2)];
        awpn2B.GetComponent<Image>().sprite = weapons[(playerManager.playerWpn2)];
    }

    public void setGenericImages(){
        findPlayer();
        // weapons.Length-1 is the last entry; with 13 sprites that is weapons[12].
        wpn1A.GetComponent<Image>().sprite = weapons[weapons.Length-1];
        wpn1B.GetComponent<Image>().sprite = weapons[weapons.Length-1];

        awpn1A.GetComponent<Image>().sprite = weapons[weapons.Length-1];
        awpn1B.GetComponent<Image>().sprite = weapons[weapons.Length-1];
    }
}
