/*
 * Weapon selection button: on Start and each OnEnable it looks up the managers and disables itself
 * when its wpnID is already equipped in either slot. attemptWpnSet writes wpnID into slot 1 or
 * slot 2, chosen by isWpn1, and shows this button's sprite and the weapon's name from weaponStats
 * in that slot. It then plays the equip sound and hides switchPanel whether or not the weapon was
 * set.
 */
using UnityEngine;
using UnityEngine.UI;

public class setWpnID : MonoBehaviour {

    public  GameObject  pictureSlot1;
    public  GameObject  pictureSlot2;
    public	GameObject  name1;
    public	GameObject  name2;
    public	GameObject  switchPanel;
    public	int wpnID;
    public  int equipSnd;
    /// <summary>
    /// Set on every button by sendWpnChoice.broadcastWpnChoice; true targets slot 1, false slot 2.
    /// </summary>
    public	bool isWpn1;
    private	Sprite ownPicture;
    private	PlayerManager playerManager;
    private	WpnDataManager wpnDataManager;
    private	MusicManager musicManager;
	
	// Use this for initialization
	void Start () {
        updateStatus();
    }

    //Updates the selected weapon
    private	void updateStatus()
    {
        playerManager = FindObjectOfType<PlayerManager>();
        wpnDataManager = FindObjectOfType<WpnDataManager>();
        musicManager = FindObjectOfType<MusicManager>();
        ownPicture = gameObject.GetComponent<Image>().sprite;

        if(playerManager.playerWpn1 == wpnID || playerManager.playerWpn2 == wpnID)
        {
            gameObject.GetComponent<Button>().interactable = false;
        }
        else
        {
            gameObject.GetComponent<Button>().interactable = true;
        }
    }
	
    //Sets the selected weapon (if possible)
    public	void attemptWpnSet()
    {
        //Double check that we cannot equip the same weapon on both slots
        if(playerManager.playerWpn1 != wpnID && playerManager.playerWpn2 != wpnID)
        {
            if (isWpn1)
            {
                playerManager.playerWpn1 = wpnID;
                pictureSlot1.GetComponent<Image>().sprite = ownPicture;
                name1.GetComponent<Text>().text = wpnDataManager.weaponStats[wpnID].name;
            }
            else
            {
                playerManager.playerWpn2 = wpnID;
                pictureSlot2.GetComponent<Image>().sprite = ownPicture;
                name2.GetComponent<Text>().text = wpnDataManager.weaponStats[wpnID].name;
            }
        }
        musicManager.playSE("SFX", equipSnd);
        switchPanel.SetActive(false);
    }

    //Respec the menu
    void OnEnable()
    {
        // OnEnable can run before Start, so updateStatus fetches its own references rather than
        // relying on Start.
        updateStatus();
    }
}
