/*
 * On Start, loads damage, cooldown and speed for weapon ID at the player's upgrade levels, and, if
 * autoposition is set, launches the projectile straight up at that speed. The getters expose its
 * sounds and cooldown to the firing scripts.
 */
using UnityEngine;

public class playerProjectile : MonoBehaviour
{
    public float damage;
    public float speed;
    public float cooldown;
    public int fireSnd;
    public int noAmmoSnd;
    public int ID;

    public bool autoposition = true;
    public bool cryoStabilized;
    public bool advBallistics;

    private WpnDataManager wpnDataManager;
    private PlayerManager playerManager;

    // Start is called before the first frame update
    void Start()
    {
        wpnDataManager = FindObjectOfType<WpnDataManager>();
        playerManager = FindObjectOfType<PlayerManager>();

        updateWpnStats();

        // updateWpnStats runs first, so the velocity uses the upgraded speed.
        if (autoposition)
            GetComponent<Rigidbody2D>().velocity = new Vector3(0, speed, 0);
    }

    public void updateWpnStats()
    {
        // Column 0 of wpnUpgrades is the damage level and column 1 the cooldown level.
        int damageLevel = wpnDataManager.wpnUpgrades[ID, 0];
        damage = wpnDataManager.weaponStats[ID].damage[damageLevel];

        int cdLevel = wpnDataManager.wpnUpgrades[ID, 1];
        cooldown = wpnDataManager.weaponStats[ID].cd[cdLevel];

        speed = wpnDataManager.weaponStats[ID].speed;

        if (advBallistics)
            checkSpeedUpgrade();
    }

    private void checkSpeedUpgrade()
    {
        int upgID = 23;
        bool isUpgraded = wpnDataManager.spcUpgrades[upgID];

        // Raises speed by 20%, e.g. 10 becomes 12.
        if (isUpgraded)
            speed += speed * 0.20f;
    }

    public float getDamage()
    {
        return this.damage;
    }

    public void destroyShot()
    {
        Destroy(gameObject);
    }

    public int getFireSnd()
    {
        return fireSnd;
    }

    public int getNoAmmoSnd()
    {
        return noAmmoSnd;
    }

    public float getCooldown()
    {
        return cooldown;
    }
}
