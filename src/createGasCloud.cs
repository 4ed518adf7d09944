/*
 * On touching anything without a PlayerShip, spawns a gas cloud with damage from row 1 of the
 * missile/bomb tables and then destroys itself. When special upgrade upgID is owned, the cloud's
 * lifetime is set to 15.
 */
using UnityEngine;

public class createGasCloud : MonoBehaviour
{
    public GameObject gasCloud;

    public bool upgraded;
    public int upgID;

    private WpnDataManager wpnDataManager;
    private float updDmg;

    // Start is called before the first frame update
    void Start()
    {
        wpnDataManager = FindObjectOfType<WpnDataManager>();

        upgraded = wpnDataManager.spcUpgrades[upgID];

        updateMsleDmg();
    }

    public void updateMsleDmg()
    {
        // Column 0 is the damage level; the value becomes the cloud's dps.
        int dmgLevel = wpnDataManager.msleBmbUpgrades[1, 0];
        updDmg = wpnDataManager.msleBombStats[1].damage[dmgLevel];
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        PlayerShip player = collision.GetComponent<PlayerShip>();

        if (!player)
        {
            GameObject newCloud = Instantiate(gasCloud, transform.position, Quaternion.identity);
            newCloud.GetComponent<damageZone>().dps = updDmg;
            if (upgraded)
                newCloud.GetComponent<timedLife>().lifeTime = 15;
            // Only one cloud is made, since the carrier is removed right after.
            Destroy(gameObject);
        }

    }
} 
