/*
 * Lets the player fire the primary weapon while the Fire1 button or touch trigger is held: each
 * shot spawns the projectile, plays a sound and spends ammo. If there is no ammo, it plays an
 * empty sound instead. initialize loads the weapon prefab, its sounds, the upgraded cooldown and,
 * on first spawn, the ammo pool from WpnDataManager and PlayerManager. genericInitialize re-reads
 * sounds and cooldown from whatever prefab is assigned. Each shot clears canFire, and Invoke sets
 * it again after the cooldown, so holding the button fires at that rate.
 */
using UnityEngine;

public class Fire1 : MonoBehaviour
{
    public GameObject projectile;

    public bool isDualShot;
    public bool firstSpawn;

    private int fireSnd;
    private int noAmmoSnd;

    public float cooldown;

    private GameObject newProjectile;
    private WpnDataManager wpnDataManager;
    private PlayerManager playerManager;
    private MusicManager musicManager;
    private WpnManager wpnManager;

    public bool canFire = true;

    // Start is called before the first frame update
    void Start()
    {
        initialize();
    }

    public void initialize()
    {
        wpnDataManager = FindObjectOfType<WpnDataManager>();
        playerManager = FindObjectOfType<PlayerManager>();
        musicManager = FindObjectOfType<MusicManager>();
        wpnManager = FindObjectOfType<WpnManager>();

        // playerWpn1 indexes weapons here and also the upgrade and stat tables below, so all of
        // these tables must cover the same weapon IDs.
        projectile = wpnDataManager.weapons[playerManager.playerWpn1];

        fireSnd = projectile.GetComponent<playerProjectile>().getFireSnd();
        noAmmoSnd = projectile.GetComponent<playerProjectile>().getNoAmmoSnd();
        // getCD reads projectile, so it has to run after the assignment above.
        getCD();

        if (firstSpawn)
            getWpnAmmo();

        checkDualShot();
    }

    public void genericInitialize()
    {
        fireSnd = projectile.GetComponent<playerProjectile>().getFireSnd();
        noAmmoSnd = projectile.GetComponent<playerProjectile>().getNoAmmoSnd();
        // This cooldown is taken straight from the prefab's own field, so no rate-of-fire level or
        // cryo reduction is applied.
        cooldown = projectile.GetComponent<playerProjectile>().getCooldown();
        checkDualShot();
    }

    private void getCD()
    {
        // Column 1 of wpnUpgrades holds this weapon's rate-of-fire level, which picks the entry
        // from its cd array.
        int rofLevel = wpnDataManager.wpnUpgrades[playerManager.playerWpn1, 1];
        cooldown = wpnDataManager.weaponStats[playerManager.playerWpn1].cd[rofLevel];
        if (projectile.GetComponent<playerProjectile>().cryoStabilized)
            checkCryoStabilizer();
    }

    private void checkCryoStabilizer()
    {
        int ID = 19;
        bool isUpgraded = wpnDataManager.spcUpgrades[ID];

        // Cuts the cooldown by 15%, e.g. 0.4 s becomes 0.34 s.
        if (isUpgraded)
            cooldown -= cooldown * 0.15f;
    }

    private void getWpnAmmo()
    {
        // Column 2 holds the ammo level; the pool is filled to the maximum for that level.
        int ammoLevel = wpnDataManager.wpnUpgrades[playerManager.playerWpn1, 2];
        playerManager.maxAmmo = wpnDataManager.weaponStats[playerManager.playerWpn1].ammo[ammoLevel];
        playerManager.playerAmmo = playerManager.maxAmmo;
        // Runs 0.75 s later, after the pool above has been filled.
        Invoke("checkExpandedCargo", 0.75f);
    }

    private void checkExpandedCargo()
    {
        if (GetComponent<ExpandedCargo>())
            GetComponent<ExpandedCargo>().grantExtraAmmo();
    }


    // Update is called once per frame
    void Update()
    {
        if (Input.GetButton("Fire1") || TouchControl.triggerFire)
        {
            if (canFire)
            {
                // A projectile carrying unlimitedAmmo fires even when ammo is at 0 or -1.
                if (playerManager.playerAmmo > 0 || projectile.GetComponent<unlimitedAmmo>())
                    Shoot();
                else
                    PullTriggerWithNoAmmo();
            }
        }     
    }

    private void checkDualShot()
    {
        this.isDualShot = projectile.GetComponent<isDualShot>() != null;
    }

    public void GunfireFlashOn()
    {
    }

    public void GunfireFlashOff()
    {
    }

    void Shoot()
    {
        canFire = false;
        musicManager.playSE("SFX", fireSnd);

        if (!this.isDualShot)
        {
            newProjectile = Instantiate(projectile, this.transform.position, Quaternion.identity);
            // Ammo is only spent while it is positive, so an unlimitedAmmo weapon at 0 or -1 keeps
            // its count.
            if (playerManager.playerAmmo > 0)
                playerManager.updateAmmo(-1);
        }
        else
        {
            // Two copies spawn 0.5 units to either side of the gun; newProjectile ends up holding
            // the right-hand one.
            newProjectile = Instantiate(projectile, new Vector2(this.transform.position.x - 0.5f, this.transform.position.y), Quaternion.identity);
            newProjectile = Instantiate(projectile, new Vector2(this.transform.position.x + 0.5f, this.transform.position.y), Quaternion.identity);
            if (playerManager.playerAmmo > 0)
                playerManager.updateAmmo(-2);
        }

        Invoke("gunCooldown", cooldown);
    }

    void PullTriggerWithNoAmmo()
    {
        canFire = false;
        musicManager.playSE("SFX", noAmmoSnd);
        // The retry delay uses the prefab's cooldown field, not the value computed by getCD.
        Invoke("gunCooldown", projectile.GetComponent<playerProjectile>().cooldown);
    }

    void fireAnimation()
    {
    }

    void gunCooldown()
    {
        canFire = true;
    }
}
