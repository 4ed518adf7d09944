/*
 * When it touches anything without a PlayerShip, spawns an expansiveBlast explosion and writes
 * damage into the blast that it references. The damage comes from row 0 of the missile/bomb
 * tables, and special upgrade upgID raises it by a third.
 */
using UnityEngine;

public class startExplosion : MonoBehaviour
{
    public GameObject explosion;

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
        // Column 0 is the damage level for this row.
        int dmgLevel = wpnDataManager.msleBmbUpgrades[0, 0];
        updDmg = wpnDataManager.msleBombStats[0].damage[dmgLevel];
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        PlayerShip player = collision.GetComponent<PlayerShip>();

        if (!player)
        {
            GameObject newExplosion = Instantiate(explosion, transform.position, Quaternion.identity);
            // The damage is written to the damageBlast on the blast object that expansiveBlast
            // references.
            newExplosion.GetComponent<expansiveBlast>().blast.GetComponentInChildren<damageBlast>().damage = updDmg;

            if (upgraded)
            {
                // E.g. 30 becomes 39.9; since the line above assigns first, repeated hits do not
                // compound the bonus.
                newExplosion.GetComponent<expansiveBlast>().blast.GetComponentInChildren<damageBlast>().damage *= 1.33f;
            }
        }
    }
}
