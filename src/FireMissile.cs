/*
 * Fires one missile whenever the FireMissile button or touch trigger is held, canFire is set and
 * missiles remain; otherwise it plays the empty sound. Each attempt blocks firing until Invoke
 * calls gunCooldown. Sounds and cooldown come from the projectile assigned in the inspector, and
 * on first spawn the missile pool is filled according to the ship type's upgrade level.
 */
using UnityEngine;

public class FireMissile : MonoBehaviour
{
    public GameObject projectile;

    public bool firstSpawn;

    private int fireSnd;
    private int noAmmoSnd;

    private float cooldown;

    private GameObject newProjectile;
    private WpnDataManager wpnDataManager;
    private PlayerManager playerManager;
    private MusicManager musicManager;

    public bool canFire = true;

    // Start is called before the first frame update
    void Start()
    {
        canFire = true;
        wpnDataManager = FindObjectOfType<WpnDataManager>();
        playerManager = FindObjectOfType<PlayerManager>();
        musicManager = FindObjectOfType<MusicManager>();

        fireSnd = projectile.GetComponent<playerProjectile>().getFireSnd();
        noAmmoSnd = projectile.GetComponent<playerProjectile>().getNoAmmoSnd();
        // The cooldown is the prefab's stored value; no upgrade table is consulted.
        cooldown = projectile.GetComponent<playerProjectile>().getCooldown();

        if (firstSpawn)
            getMsleAmmo();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButton("FireMissile") || TouchControl.triggerFireMissile)
        {
            if (canFire)
            {
                if (playerManager.playerMissiles > 0)
                    Shoot();
                else
                    PullTriggerWithNoAmmo();
            }
        }
    }

    private void getMsleAmmo()
    {
        // shipType is treated as 1-based: ship type 1 reads row 0 of both tables. Column 1 holds
        // the missile ammo level.
        int ammoLevel = wpnDataManager.msleBmbUpgrades[GetComponent<PlayerShip>().shipType - 1, 1];
        playerManager.maxMsles = wpnDataManager.msleBombStats[GetComponent<PlayerShip>().shipType - 1].ammo[ammoLevel];

        playerManager.playerMissiles = playerManager.maxMsles;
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

        newProjectile = Instantiate(projectile, this.transform.position, Quaternion.identity);
        // There is no positive check here because Update only calls Shoot while playerMissiles is
        // above 0.
        playerManager.updateMissiles(-1);

        Invoke("gunCooldown", cooldown);
    }

    void PullTriggerWithNoAmmo()
    {
        canFire = false;
        musicManager.playSE("SFX", noAmmoSnd);
        // The retry delay after an empty trigger is the prefab's cooldown field.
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
