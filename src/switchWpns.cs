/*
 * Fills the weapon selection screen for the active player: each of the three players owns a block
 * of four weapon sprites and two mod sprites, and the four choice buttons, their names and their
 * IDs come from that block. The two equipped weapons are then shown from PlayerManager's weapon
 * indexes. setWpnIDs hands each choice button its index into the full lists through its setWpnID
 * component, so a selection refers to weaponStats and weaponPics entries directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class switchWpns : MonoBehaviour {
    public GameObject wpn1;                 // Weapon choice displays
    public GameObject wpn2;
    public GameObject wpn3;
    public GameObject wpn4;
    public GameObject mod1;
    public GameObject mod2;

    /// <summary>
    /// Choice buttons; each needs Image and setWpnID components, filled by fillImages and
    /// setWpnIDs.
    /// </summary>
    public GameObject chWpn1;
    public GameObject chWpn2;
    public GameObject chWpn3;
    public GameObject chWpn4;

    /// <summary>
    /// Show the weapons currently equipped, whichever player block is active.
    /// </summary>
    public GameObject equippedWpn1;
    public GameObject equippedWpn2;

    public GameObject name1;
    public GameObject name2;
    public GameObject chWpnName1;
    public GameObject chWpnName2;
    public GameObject chWpnName3;
    public GameObject chWpnName4;

    public Sprite[] weaponPics;     //12 Regular sprites pics here
    public Sprite[] modPics;        //6 Mod pics here

    private PlayerManager playerManager;
    private WpnDataManager wpnDataManager;

    /// <summary>
    /// Indexes into the full weaponPics and weaponStats lists for the four choice buttons, set per
    /// player in fillImages.
    /// </summary>
    private int wpnID1;
    private int wpnID2;
    private int wpnID3;
    private int wpnID4;

    private void Start () {
        playerManager = FindObjectOfType<PlayerManager>();
        wpnDataManager = FindObjectOfType<WpnDataManager>();
        fillImages();
	}

    private void fillImages() {
        // Player n uses weaponPics 4(n-1) to 4(n-1)+3 and modPics 2(n-1) and 2(n-1)+1; for player
        // 2 that is weapons 4 to 7 and mods 2 and 3.
        switch(playerManager.activePlayer) {
            case 1:
                wpn1.GetComponent<Image>().sprite = weaponPics[0];  //Wpn sprites
                wpn2.GetComponent<Image>().sprite = weaponPics[1];
                wpn3.GetComponent<Image>().sprite = weaponPics[2];
                wpn4.GetComponent<Image>().sprite = weaponPics[3];

                chWpn1.GetComponent<Image>().sprite = weaponPics[0];  //Wpn sprites
                chWpn2.GetComponent<Image>().sprite = weaponPics[1];
                chWpn3.GetComponent<Image>().sprite = weaponPics[2];
                chWpn4.GetComponent<Image>().sprite = weaponPics[3];

                mod1.GetComponent<Image>().sprite = modPics[0];     //Mod sprites
                mod2.GetComponent<Image>().sprite = modPics[1];
                wpnID1 = 0;
                wpnID2 = 1;
                wpnID3 = 2;
                wpnID4 = 3;
                chWpnName1.GetComponent<Text>().text = (wpnDataManager.weaponStats[0]).name;    //wpns name
                chWpnName2.GetComponent<Text>().text = (wpnDataManager.weaponStats[1]).name;
                chWpnName3.GetComponent<Text>().text = (wpnDataManager.weaponStats[2]).name;
                chWpnName4.GetComponent<Text>().text = (wpnDataManager.weaponStats[3]).name;
                break;
            case 2:
                wpn1.GetComponent<Image>().sprite = weaponPics[4];  //Wpn sprites
                wpn2.GetComponent<Image>().sprite = weaponPics[5];
                wpn3.GetComponent<Image>().sprite = weaponPics[6];
                wpn4.GetComponent<Image>().sprite = weaponPics[7];

                chWpn1.GetComponent<Image>().sprite = weaponPics[4];
                chWpn2.GetComponent<Image>().sprite = weaponPics[5];
                chWpn3.GetComponent<Image>().sprite = weaponPics[6];
                chWpn4.GetComponent<Image>().sprite = weaponPics[7];

                mod1.GetComponent<Image>().sprite = modPics[2];     //Mod sprites
                mod2.GetComponent<Image>().sprite = modPics[3];
                wpnID1 = 4;
                wpnID2 = 5;
                wpnID3 = 6;
                wpnID4 = 7;
                chWpnName1.GetComponent<Text>().text = (wpnDataManager.weaponStats[4]).name;    //wpns name
                chWpnName2.GetComponent<Text>().text = (wpnDataManager.weaponStats[5]).name;
                chWpnName3.GetComponent<Text>().text = (wpnDataManager.weaponStats[6]).name;
                chWpnName4.GetComponent<Text>().text = (wpnDataManager.weaponStats[7]).name;
                break;
            case 3:
                wpn1.GetComponent<Image>().sprite = weaponPics[8];  //Wpn sprites
                wpn2.GetComponent<Image>().sprite = weaponPics[9];
                wpn3.GetComponent<Image>().sprite = weaponPics[10];
                wpn4.GetComponent<Image>().sprite = weaponPics[11];

                chWpn1.GetComponent<Image>().sprite = weaponPics[8];
                chWpn2.GetComponent<Image>().sprite = weaponPics[9];
                chWpn3.GetComponent<Image>().sprite = weaponPics[10];
                chWpn4.GetComponent<Image>().sprite = weaponPics[11];

                mod1.GetComponent<Image>().sprite = modPics[4];     //Mod sprites
                mod2.GetComponent<Image>().sprite = modPics[5];
                wpnID1 = 8;
                wpnID2 = 9;
                wpnID3 = 10;
                wpnID4 = 11;
                chWpnName1.GetComponent<Text>().text = (wpnDataManager.weaponStats[8]).name;    //wpns name
                chWpnName2.GetComponent<Text>().text = (wpnDataManager.weaponStats[9]).name;
                chWpnName3.GetComponent<Text>().text = (wpnDataManager.weaponStats[10]).name;
                chWpnName4.GetComponent<Text>().text = (wpnDataManager.weaponStats[11]).name;
                break;
            // For any other activePlayer nothing is set, so the wpnID fields stay 0 and setWpnIDs
            // gives every choice button weapon 0.
            default:
                break;
        }

        // playerWpn1 and playerWpn2 index the full list, not the player's block, so weapon 5 shows
        // weaponPics[5] whoever is playing.
        equippedWpn1.GetComponent<Image>().sprite = weaponPics[playerManager.playerWpn1];
        equippedWpn2.GetComponent<Image>().sprite = weaponPics[playerManager.playerWpn2];
        name1.GetComponent<Text>().text = (wpnDataManager.weaponStats[(playerManager.playerWpn1)]).name;
        name2.GetComponent<Text>().text = (wpnDataManager.weaponStats[(playerManager.playerWpn2)]).name;
        // Runs after the switch so the IDs passed on match the sprites and names just shown.
        setWpnIDs();
    }

    /// <summary>
    /// Each chWpn object must carry a setWpnID component for these assignments to succeed.
    /// </summary>
    private void setWpnIDs() {
        chWpn1.GetComponent<setWpnID>().wpnID = wpnID1;
        chWpn2.GetComponent<setWpnID>().wpnID = wpnID2;
        chWpn3.GetComponent<setWpnID>().wpnID = wpnID3;
        chWpn4.GetComponent<setWpnID>().wpnID = wpnID4;
    }
}
