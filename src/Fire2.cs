/*
 * Lets the player fire the secondary weapon while the Fire2 button or touch trigger is held,
 * spawning projectiles and spending secondary ammo. If none is left, it plays an empty sound.
 * initialize loads the weapon in slot playerWpn2 with its sounds, its upgraded cooldown and, on
 * first spawn, the secondary ammo pool. genericInitialize re-reads sounds and cooldown from
 * whatever projectile has been assigned. Clearing canFire and restoring it through Invoke limits
 * the fire rate while the button is held.
 */
using UnityEngine;

public class Fire2 : MonoBehaviour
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

        // playerWpn2 must be a valid index into weapons, wpnUpgrades and weaponStats alike.
        projectile = wpnDataManager.weapons[playerManager.playerWpn2];

        fireSnd = projectile.GetComponent<playerProjectile>().getFireSnd();
        noAmmoSnd = projectile.GetComponent<playerProjectile>().getNoAmmoSnd();
        // getCD looks at projectile, so it must follow the assignment above.
        getCD();

        if (firstSpawn)
            getWpnAmmo();

        checkDualShot();
    }

    public void genericInitialize()
    {
        fireSnd = projectile.GetComponent<playerProjectile>().getFireSnd();
        noAmmoSnd = projectile.GetComponent<playerProjectile>().getNoAmmoSnd();
        // Takes the prefab's stored cooldown, without upgrade levels or the cryo cut.
        cooldown = projectile.GetComponent<playerProjectile>().getCooldown();
        checkDualShot();
    }

    private void getCD()
    {
        // Column 1 is the rate-of-fire level, used as the index into cd.
        int rofLevel = wpnDataManager.wpnUpgrades[playerManager.playerWpn2, 1];
        cooldown = wpnDataManager.weaponStats[playerManager.playerWpn2].cd[rofLevel];
        if (projectile.GetComponent<playerProjectile>().cryoStabilized)
            checkCryoStabilizer();
    }

    private void checkCryoStabilizer()
    {
        int ID = 19;
        bool isUpgraded = wpnDataManager.spcUpgrades[ID];

        // Takes 15% off, e.g. 0.5 s becomes 0.425 s.
        if (isUpgraded)
            cooldown -= cooldown * 0.15f;
    }

    private void getWpnAmmo()
    {
        // Column 2 is the ammo level; secondary ammo starts full at that level's maximum.
        int ammoLevel = wpnDataManager.wpnUpgrades[playerManager.playerWpn2, 2];
        playerManager.maxSAmmo = wpnDataManager.weaponStats[playerManager.playerWpn2].ammo[ammoLevel];
        playerManager.playerSecAmmo = playerManager.maxSAmmo;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButton("Fire2") || TouchControl.triggerFire2)
        {
            if (canFire)
            {
                // An unlimitedAmmo projectile fires regardless of the count.
                if (playerManager.playerSecAmmo > 0 || projectile.GetComponent<unlimitedAmmo>())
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
            // Ammo is decremented only while positive, so counts of 0 or -1 stay unchanged.
            if (playerManager.playerSecAmmo > 0)
                playerManager.updateSecAmmo(-1);
        }
        else
        {
            // Spawns a pair 0.5 units to the left and right of the gun.
            newProjectile = Instantiate(projectile, new Vector2(this.transform.position.x - 0.5f, this.transform.position.y), Quaternion.identity);
            newProjectile = Instantiate(projectile, new Vector2(this.transform.position.x + 0.5f, this.transform.position.y), Quaternion.identity);
            if (playerManager.playerSecAmmo > 0)
                playerManager.updateSecAmmo(-2);
        }

        Invoke("gunCooldown", cooldown);
    }

    void PullTriggerWithNoAmmo()
    {
        canFire = false;
        musicManager.playSE("SFX", noAmmoSnd);
        // The empty-trigger delay comes from the prefab's cooldown field.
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
