/*
 * Once primary and secondary ammo are both spent, swaps Fire1 and Fire2 over to basicProjectile
 * and shows the ammo-shortage object. It also sets both counts to -1, which the Ammo and Ammo2
 * displays render as "---". Awake locates four fire buttons under the holder that matches the
 * saved fire mode, and Start activates them. weaponsHolder is looked up one second after Start.
 */
using UnityEngine;

public class LastResortWpn : MonoBehaviour
{
    public GameObject basicProjectile;

    private TouchControl touchCtrl;

    GameObject PBtnLeft;
    GameObject PBtnRight;
    GameObject SBtnLeft;
    GameObject SBtnRight;
    GameObject BtnHolder;

    private PlayerManager playerManager;
    private WpnManager wpnManager;
    private weaponsHolder wpnHolder;

    bool switchWeapons;

    private void Awake() 
    {
        // Awake runs before Start, so the button fields are filled before setFireBtns activates
        // them.
        getFireBtns();     
    }

    // Start is called before the first frame update
    void Start()
    {
        playerManager = FindObjectOfType<PlayerManager>();
        wpnManager = FindObjectOfType<WpnManager>();
        switchWeapons = true; 
        setFireBtns();

        // Until this finds weaponsHolder, the swap in Update stops at its early return.
        Invoke("delayedStart", 1f);
    }

    private void getFireBtns()
    {
        // Only fire modes 1 and 2 are handled, and children are matched by exact name.
        if (PlayerPrefsManager.GetFireMode() == 1)
        {
            BtnHolder = GameObject.Find("RegularFIre");
            foreach (Transform o in BtnHolder.transform)
            {
                if (o.gameObject.name == "PrmWpnL")
                    PBtnLeft = o.gameObject;
                if (o.gameObject.name == "PrmWpnR")
                    PBtnRight = o.gameObject;
                if (o.gameObject.name == "SecWpnL")
                    SBtnLeft = o.gameObject;
                if (o.gameObject.name == "SecWpnR")
                    SBtnRight = o.gameObject;
            }
        }
        else if (PlayerPrefsManager.GetFireMode() == 2)
        {
            BtnHolder = GameObject.Find("AutoFire");
            foreach (Transform o in BtnHolder.transform)
            {
                if (o.gameObject.name == "AutoPL")
                    PBtnLeft = o.gameObject;
                if (o.gameObject.name == "AutoPR")
                    PBtnRight = o.gameObject;
                if (o.gameObject.name == "AutoSL")
                    SBtnLeft = o.gameObject;
                if (o.gameObject.name == "AutoSR")
                    SBtnRight = o.gameObject;
            }
        }
    }

    private void setFireBtns()
    {
        touchCtrl = FindObjectOfType<TouchControl>();
        touchCtrl.fireRelease();
        touchCtrl.fire2Release();

        PBtnLeft.SetActive(true);
        PBtnRight.SetActive(true);
        SBtnLeft.SetActive(true);
        SBtnRight.SetActive(true);
    }

    void delayedStart()
    {
        wpnHolder = FindObjectOfType<weaponsHolder>();
    }

    // Update is called once per frame
    void Update()
    {
        switchWeapons = true;
        if (playerManager.playerAmmo <= 0 && playerManager.playerSecAmmo <= 0 && switchWeapons)
        {
            GetComponent<Fire1>().projectile = basicProjectile;
            GetComponent<Fire1>().isDualShot = false;
            // Re-reads sounds, cooldown and the dual-shot flag from basicProjectile.
            GetComponent<Fire1>().genericInitialize();

            GetComponent<Fire2>().projectile = basicProjectile;
            GetComponent<Fire2>().isDualShot = false;
            GetComponent<Fire2>().genericInitialize();

            // With no weaponsHolder yet, only the gun swap happens; ammo counts, the shortage
            // notice and switchWeapons are left untouched.
            if (wpnHolder != null)
                wpnHolder.setGenericImages();
            else 
                return;

            wpnManager.ammoShortage.SetActive(true);
            // -1 is the value the ammo displays show as "---".
            playerManager.playerAmmo = -1;
            playerManager.playerSecAmmo = -1;
            switchWeapons = false;            
        }
    }
}
