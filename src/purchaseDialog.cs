using UnityEngine;

/// <summary>
/// Confirmation dialog spawned by prepPurchase. Its public fields are filled in right after
/// Instantiate, and before Start runs.
/// </summary>
public class purchaseDialog : MonoBehaviour
{
    private GameObject screenShield;                    //Reference to the screen shield
    private MusicManager musicManager;                 //Reference to the music manager
    private PlayerManager playerManager;                //Reference to the player manager
    private WpnDataManager wpnDataManager;              //Reference to the weapon data manager
    private upgradesManager upgradesManager;            //Reference to the upgrades manager
    private prepPurchase[] priceList;                   //Reference to the upgrade scripts

    //Audio variables
    public int purchaseSnd;                             //Purchase sound index

    //Type variables
    public  int     pCost;                              //Weapon cost
    public bool pWpn;                          //Is this a weapon purchase?
    public bool pWpnDmg;                       //Is this a weapon damage upgrade?
    public bool pWpnAmmo;                      //Is this a weapon ammo upgrade?
    public bool pWpnFR;                        //Is this a weapon fire rate upgrade?

    public bool pMsle;                         //Is this a missile purchase?
    public bool pMsleDmg;                      //Is this a missile damage upgrade?
    public bool pMsleAmmo;                     //Is this a bomb ammo upgrade?

    public bool pShip;
    public bool pShipSh;                       //Is this a ship shield upgrade?
    public bool pShipAr;                       //Is this a ship armor upgrade?
    public bool pShipSp;                       //Is this a ship speed upgrade?

    public bool pMod;                          //Is this an extra module purchase?

    //Current weapon ID
    public int pWpnID;

    //Current missile ID
    public int pMsleID;

    //Current module ID
    public int pModID;

    // Use this for initialization
    void Start()
    {
        // The shield has to be active for FindObjectOfType to find it. This works because
        // prepPurchase enables it before instantiating this dialog.
        screenShield = FindObjectOfType<ScreenShield>().gameObject;
        screenShield.SetActive(true);
        musicManager = FindObjectOfType<MusicManager>();
        playerManager = FindObjectOfType<PlayerManager>();
        wpnDataManager = FindObjectOfType<WpnDataManager>();
        upgradesManager = FindObjectOfType<upgradesManager>();
        // Collected once at start, so it only covers shop buttons that exist when the dialog
        // opens.
        priceList = FindObjectsOfType<prepPurchase>();
    }

    /// Buy the upgrade
    public void buyUpgrade()
    {
        // Credits were only checked when the dialog was opened. Nothing here checks them again
        // before subtracting.
        playerManager.playerCredits -= pCost;
        // The upgrade counter goes up for every kind of purchase, modules included.
        playerManager.stUpgrades++;

        if(pWpn)
        {
            if(pWpnAmmo)
            {
                wpnDataManager.weaponStats[pWpnID].ammoLv++;
            }
            else if (pWpnDmg)
            {
                wpnDataManager.weaponStats[pWpnID].dmgLv++;
            }
            else if (pWpnFR)
            {
                wpnDataManager.weaponStats[pWpnID].cdLv++;
            }
            // Upgrades are applied to the in-memory stats first, then refreshed in the view, then
            // persisted.
            upgradesManager.updateWpnData();
            wpnDataManager.saveWpnUpdates(wpnDataManager.wpnUpgrades);
        }
        else if(pMsle)
        {
            if (pMsleAmmo)
            {
                wpnDataManager.msleBombStats[pMsleID].ammoLv++;
            }
            else if (pMsleDmg)
            {
                wpnDataManager.msleBombStats[pMsleID].dmgLv++;
            }
            upgradesManager.updateMsleBombData();
            wpnDataManager.saveMsleBmbUpdates(wpnDataManager.msleBmbUpgrades);
        }
        else if(pShip)
        {
            if (pShipSh)
            {
                // This assumes activePlayer is 1 to 3, matching prepPurchase.analyzeShip.
                wpnDataManager.shipStats[playerManager.activePlayer - 1].shLv++;
            }
            else if (pShipAr)
            {
                wpnDataManager.shipStats[playerManager.activePlayer - 1].arLv++;
            }
            else if (pShipSp)
            {
                wpnDataManager.shipStats[playerManager.activePlayer - 1].spLv++;
            }
            upgradesManager.updateShipData();
            wpnDataManager.saveShipDataUpdates(wpnDataManager.shipUpgrades);
        }
        else if(pMod)
        {
            playerManager.playerNodes--;
            // Modules are a one-time flag. Unlike the other branches, this one calls no save
            // method.
            wpnDataManager.spcUpgrades[pModID] = true;
            upgradesManager.updateModStatus();
        }

        //Play the purchase sound
        musicManager.playSE("SFX", purchaseSnd);
        //Disable the screen shield
        disableScreenShield();
        // Every shop button re-reads its cost label, so items whose price has dropped to 0 switch
        // to "MAXED".
        updateCosts();
        //Exit the dialog
        Invoke("killMe", 0.25f);
    }

    private void updateCosts()
    {
        foreach(prepPurchase a in priceList)
        {
            a.getCost();
        }
    }

    /// Disable the screen shield
    public void disableScreenShield()
    {
        screenShield.SetActive(false);
    }

    /// Exits the dialog
    public void killMe()
    {
        Destroy(this.gameObject);
    }
}
