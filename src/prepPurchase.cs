/*
 * Drives one shop upgrade button: it reads its price from a cost label, finds which weapon,
 * missile, ship or module slot it applies to for the active player, and opens a purchase dialog
 * filled with that choice. Start looks up the shared managers, schedules getCost, and runs the
 * analysis for each category flag that is set, which fills weaponID, msleID or shipID and the
 * current level. spawnDialog checks credits (and power nodes for modules), spawns a purchaseDialog
 * under the canvas and copies the cost, category flags and IDs into it. After a purchase,
 * purchaseDialog calls getCost on every prepPurchase so each button re-reads its label.
 */
using UnityEngine;
using UnityEngine.UI;

public class prepPurchase : MonoBehaviour
{
    //References to GameObjects
    public GameObject pDialog;          //Reference to the purchase dialog
    public GameObject screenShield;     //Reference to the screen shield
    /// <summary>
    /// Its Text is the source of iCost; getCost also writes "MAXED" back into it.
    /// </summary>
    public GameObject costGO;           //Reference to the cost text

    //Audio variables
    public int noFundsSnd;              //No credits sound index

    //Type variables
    public  bool    isWpn;              //Is this a weapon upgrade?
    /// <summary>
    /// The sub-flags pick which level is read and which message and dialog flag are used; they are
    /// tested with separate ifs in spawnDialog.
    /// </summary>
    public  bool    isWpnD;             //Is this a weapon damage upgrade?
    public  bool    isWpnA;             //Is this a weapon ammo upgrade?
    public  bool    isWpnF;             //Is this a weapon fire rate upgrade?

    public  bool    isMsle;             //Is this a missile/bomb upgrade?
    public  bool    isMsleD;            //Is this a missile damage upgrade?
    public  bool    isMsleA;            //Is this a bomb ammo upgrade?

    public  bool    isShip;             //Is this a ship upgrade?
    public  bool    isShipSh;           //Is this a ship shield upgrade?
    public  bool    isShipAr;           //Is this a ship armor upgrade?
    public  bool    isShipSp;           //Is this a ship speed upgrade?

    public  bool    isMod;              //Is this a special module purchase?

    /// <summary>
    /// Taken as the first Canvas found in the scene; dialogs are parented to it.
    /// </summary>
    private  Canvas   canvas;            //Reference to the canvas

    /// <summary>
    /// Holds 0 until getCost first runs, and 0 or less is treated as maxed.
    /// </summary>
    private  int      iCost;             //Current upgrade cost
    /// <summary>
    /// Source of weaponStats, msleBombStats and shipStats, indexed by the IDs computed below.
    /// </summary>
    private  WpnDataManager wpnDataManager; //Reference to the weapon data manager
    //References to other scripts
    private PlayerManager playerManager;    //Reference to the Player Manager
    private MusicManager musicManager;      //Reference to the Music Manager

    //Order of the weapon in the list
    public int wpnOrder;

    //Current weapon ID
    private int weaponID;
    //Current weapon level
    private int weaponLevel;

    //Current missile ID 
    private int msleID;

    //Current ship ID
    private int shipID;

	// Use this for initialization
	void Start ()
    {
        canvas = FindObjectOfType<Canvas>();
        wpnDataManager = FindObjectOfType<WpnDataManager>();
        playerManager = FindObjectOfType<PlayerManager>();
        musicManager = FindObjectOfType<MusicManager>();
        // Called by name after half a second, so for that first half second iCost is still 0.
        Invoke("getCost", 0.5f);

        // These checks are not exclusive: every category flag that is true runs its analysis, and
        // analyzeMod runs last, so it sets weaponID last.
        if (isWpn)
        {
            analyzeWpn();
        }
        if (isMsle)
        {
            analyzeMsle();
        }
        if (isShip)
        {
            analyzeShip();
        }
        if(isMod)
        {
            analyzeMod();
        }
	}

    //Reads the current cost
    public void getCost()
    {
        // A label that does not parse as an integer, such as "MAXED", leaves iCost at 0.
        int.TryParse(costGO.GetComponent<Text>().text.ToString(), out iCost);
        // Reached on zero, negative or unparsable cost; the button stays disabled on later calls
        // too, since "MAXED" parses to 0.
        if(iCost <= 0)
        {
            costGO.GetComponent<Text>().text = "MAXED";
            GetComponent<Button>().interactable = false;
        }
    }

    //Analyzes the weapon upgrade type
    private void analyzeWpn()
    {
        // For players 1 to 3 and orders 1 to 4 this gives weaponID = (player - 1) * 4 + (order -
        // 1); player 2 with order 3 gives 6. Any other value leaves weaponID unchanged.
        switch (playerManager.activePlayer)
        {
            case 1: //Phantom
                if (wpnOrder == 1)
                {
                    weaponID = 0;
                }
                else if (wpnOrder == 2)
                {
                    weaponID = 1;
                }
                else if (wpnOrder == 3)
                {
                    weaponID = 2;
                }
                else if (wpnOrder == 4)
                {
                    weaponID = 3;
                }
                break;
            case 2: //Warlock
                if (wpnOrder == 1)
                {
                    weaponID = 4;
                }
                else if (wpnOrder == 2)
                {
                    weaponID = 5;
                }
                else if (wpnOrder == 3)
                {
                    weaponID = 6;
                }
                else if (wpnOrder == 4)
                {
                    weaponID = 7;
                }
                break;
            case 3: //Gladiator
                if (wpnOrder == 1)
                {
                    weaponID = 8;
                }
                else if (wpnOrder == 2)
                {
                    weaponID = 9;
                }
                else if (wpnOrder == 3)
                {
                    weaponID = 10;
                }
                else if (wpnOrder == 4)
                {
                    weaponID = 11;
                }
                break;
            default:
                break;
        }
	
		//Check the boost type
        if (isWpnD)
        {
            // Only the first matching boost flag is read, in the order damage, fire rate, ammo.
            weaponLevel = wpnDataManager.weaponStats[weaponID].dmgLv;
        }
        else if (isWpnF)
        {
            weaponLevel = wpnDataManager.weaponStats[weaponID].cdLv;
        }
        else if (isWpnA)
        {
            weaponLevel = wpnDataManager.weaponStats[weaponID].ammoLv;
        }
    }

    //Analyzes the missile upgrade type
    private void analyzeMsle()
    {
        // Missile IDs interleave players: msleID = (player - 1) + 3 * (order - 1), so player 3
        // with order 2 gives 5.
        switch (playerManager.activePlayer)
        {
            case 1: //Phantom
                if (wpnOrder == 1)
                {
                    msleID = 0;
                }
                else if (wpnOrder == 2)
                {
                    msleID = 3;
                }
                break;
            case 2: //Warlock
                if (wpnOrder == 1)
                {
                    msleID = 1;
                }
                else if (wpnOrder == 2)
                {
                    msleID = 4;
                }
                break;
            case 3: //Gladiator
                if (wpnOrder == 1)
                {
                    msleID = 2;
                }
                else if (wpnOrder == 2)
                {
                    msleID = 5;
                }
                break;
            default:
                break;
        }

        //Check the boost type
        if (isMsleD)
        {
            // weaponLevel is shared by all categories and holds the level of the last analysis
            // run.
            weaponLevel = wpnDataManager.msleBombStats[msleID].dmgLv;
        }
        else if (isMsleA)
        {
            weaponLevel = wpnDataManager.msleBombStats[msleID].ammoLv;
        }
    }

    //Analyzes the ship upgrade type
    private void analyzeShip()
    {
        // shipID is activePlayer - 1, the same index purchaseDialog uses for shipStats.
        switch (playerManager.activePlayer)
        {
            case 1: //Phantom
                shipID = 0;
                break;
            case 2: //Warlock
                shipID = 1;
                break;
            case 3: //Gladiator
                shipID = 2;
                break;
            default:
                break;
        }

        //Check the boost type
        if (isShipSh)
        {
            weaponLevel = wpnDataManager.shipStats[shipID].shLv;
        }
        else if (isShipAr)
        {
            weaponLevel = wpnDataManager.shipStats[shipID].arLv;
        }
        else if (isShipSp)
        {
            weaponLevel = wpnDataManager.shipStats[shipID].spLv;
        }
    }

    //Analyzes the weapon module ID
    private void analyzeMod()
    {
        // Orders 1 to 4 match analyzeWpn; orders 5 and 6 give 12 + 2 * (player - 1) + (order - 5),
        // and orders 7 and 8 give 18 + 2 * (player - 1) + (order - 7). Player 2 with order 6 gives
        // 15. weaponLevel is not touched here.
        switch (playerManager.activePlayer)
        {
            case 1: //Phantom
                if (wpnOrder == 1)
                {
                    weaponID = 0;
                }
                else if (wpnOrder == 2)
                {
                    weaponID = 1;
                }
                else if (wpnOrder == 3)
                {
                    weaponID = 2;
                }
                else if (wpnOrder == 4)
                {
                    weaponID = 3;
                }
                else if (wpnOrder == 5)
                {
                    weaponID = 12;
                }
                else if (wpnOrder == 6)
                {
                    weaponID = 13;
                }
                else if (wpnOrder == 7)
                {
                    weaponID = 18;
                }
                else if (wpnOrder == 8)
                {
                    weaponID = 19;
                }
                break;
            case 2: //Warlock
                if (wpnOrder == 1)
                {
                    weaponID = 4;
                }
                else if (wpnOrder == 2)
                {
                    weaponID = 5;
                }
                else if (wpnOrder == 3)
                {
                    weaponID = 6;
                }
                else if (wpnOrder == 4)
                {
                    weaponID = 7;
                }
                else if (wpnOrder == 5)
                {
                    weaponID = 14;
                }
                else if (wpnOrder == 6)
                {
                    weaponID = 15;
                }
                else if (wpnOrder == 7)
                {
                    weaponID = 20;
                }
                else if (wpnOrder == 8)
                {
                    weaponID = 21;
                }
                break;
            case 3: //Gladiator
                if (wpnOrder == 1)
                {
                    weaponID = 8;
                }
                else if (wpnOrder == 2)
                {
                    weaponID = 9;
                }
                else if (wpnOrder == 3)
                {
                    weaponID = 10;
                }
                else if (wpnOrder == 4)
                {
                    weaponID = 11;
                }
                else if (wpnOrder == 5)
                {
                    weaponID = 16;
                }
                else if (wpnOrder == 6)
                {
                    weaponID = 17;
                }
                else if (wpnOrder == 7)
                {
                    weaponID = 22;
                }
                else if (wpnOrder == 8)
                {
                    weaponID = 23;
                }
                break;
            default:
                break;
        }
    }


    //Spawns the purchase dialog
    public void spawnDialog()
    {
        //Check if the user has the funds
        if(playerManager.playerCredits >= iCost && !isMod)
        {
            //Enable the screen shield
            screenShield.SetActive(true);
            //Instantiate the purchase dialog
            GameObject dialog = Instantiate(pDialog, new Vector2(0, 0), Quaternion.identity);
            // Passing false keeps the prefab's local layout, so the dialog sits relative to the
            // canvas.
            dialog.transform.SetParent(canvas.transform, false);
            // The dialog subtracts this from playerCredits when the purchase is confirmed.
            dialog.GetComponent<purchaseDialog>().pCost = iCost;

            //Check the upgrade type
            if (isWpn)
            {
                dialog.GetComponent<purchaseDialog>().pWpn = true;
                // The ID comes from the earlier analysis; analyzeWpn is re-run next so weaponLevel
                // reflects upgrades bought since Start.
                dialog.GetComponent<purchaseDialog>().pWpnID = weaponID;
                analyzeWpn();
                //Check the boost type
                if (isWpnD)
                {
                    // The shown level is the stored level plus 2; a dmgLv of 1 shows "level 3".
                    dialog.GetComponentInChildren<Text>().text = "Upgrade this weapon damage to level " + (weaponLevel + 2) + " ?";
                    dialog.GetComponent<purchaseDialog>().pWpnDmg = true;
                }
                // If several boost flags are set, every matching dialog flag is passed but the
                // last message written is the one shown.
                if (isWpnF)
                {
                    dialog.GetComponentInChildren<Text>().text = "Upgrade this weapon fire rate to level " + (weaponLevel + 2) + " ?";
                    dialog.GetComponent<purchaseDialog>().pWpnFR = true;
                }
                if (isWpnA)
                {
                    dialog.GetComponentInChildren<Text>().text = "Upgrade this weapon ammo capacity to level " + (weaponLevel + 2) + " ?";
                    dialog.GetComponent<purchaseDialog>().pWpnAmmo = true;
                }
            }
            if (isMsle)
            {
                dialog.GetComponent<purchaseDialog>().pMsle = true;
                dialog.GetComponent<purchaseDialog>().pMsleID = msleID;
                analyzeMsle();
                //Check the boost type
                if (isMsleD)
                {
                    dialog.GetComponentInChildren<Text>().text = "Upgrade missile damage to level " + (weaponLevel + 2) + " ?";
                    dialog.GetComponent<purchaseDialog>().pMsleDmg = true;
                }
                if (isMsleA)
                {
                    dialog.GetComponentInChildren<Text>().text = "Upgrade bomb capacity to level " + (weaponLevel + 2) + " ?";
                    dialog.GetComponent<purchaseDialog>().pMsleAmmo = true;
                }
            }
            if (isShip)
            {
                // No ship ID is passed; purchaseDialog derives it from activePlayer itself.
                dialog.GetComponent<purchaseDialog>().pShip = true;
                analyzeShip();
                //Check the boost type
                if (isShipSh)
                {
                    dialog.GetComponentInChildren<Text>().text = "Upgrade ship shields to level " + (weaponLevel + 2) + " ?";
                    dialog.GetComponent<purchaseDialog>().pShipSh = true;
                }
                if (isShipAr)
                {
                    dialog.GetComponentInChildren<Text>().text = "Upgrade ship armor to level " + (weaponLevel + 2) + " ?";
                    dialog.GetComponent<purchaseDialog>().pShipAr = true;
                }
                if (isShipSp)
                {
                    dialog.GetComponentInChildren<Text>().text = "Upgrade ship speed to level " + (weaponLevel + 2) + " ?";
                    dialog.GetComponent<purchaseDialog>().pShipSp = true;
                }
            }
        }
        else if(playerManager.playerCredits >= iCost && isMod && playerManager.playerNodes >= 1)
        {
            //Enable the screen shield
            screenShield.SetActive(true);
            //Instantiate the purchase dialog
            GameObject dialog = Instantiate(pDialog, new Vector2(0, 0), Quaternion.identity);
            // Module purchases need credits and at least one power node; the dialog subtracts one
            // node on purchase.
            dialog.transform.SetParent(canvas.transform, false);
            dialog.GetComponent<purchaseDialog>().pCost = iCost;
            dialog.GetComponent<purchaseDialog>().pMod = true;
            dialog.GetComponent<purchaseDialog>().pModID = weaponID;
            analyzeMod();
            // Module dialogs always show this fixed message rather than a level.
            dialog.GetComponentInChildren<Text>().text = "To install this module, a power node is also required. Proceed?";
        }
        else
        {
            // Reached when credits are short, or for a module when nodes are below one.
            musicManager.playSE("SFX", noFundsSnd);
        }
    }
}
