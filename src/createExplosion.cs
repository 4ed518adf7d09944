/*
 * Spawns an explosion when it touches anything without a PlayerShip. The explosion's damage comes
 * from row 2 of the missile/bomb tables at the current upgrade level, and special upgrade upgID
 * enlarges the explosion.
 */
using UnityEngine;

public class createExplosion : MonoBehaviour
{
    public GameObject explosion;

    public bool upgraded;
    public int upgID;
    public float upgBlastRadius;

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
        // Column 0 of msleBmbUpgrades is the damage level, which indexes the damage array.
        int dmgLevel = wpnDataManager.msleBmbUpgrades[2, 0];
        updDmg = wpnDataManager.msleBombStats[2].damage[dmgLevel];
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        PlayerShip player = collision.GetComponent<PlayerShip>();

        if (!player)
        {
            GameObject newExplosion = Instantiate(explosion, transform.position, Quaternion.identity);
            // The damageBlast may be on a child of the spawned explosion.
            newExplosion.GetComponentInChildren<damageBlast>().damage = updDmg;

            if (upgraded)
            {
                // When upgraded, the scale is replaced by upgBlastRadius on both axes.
                newExplosion.transform.localScale = new Vector2(upgBlastRadius, upgBlastRadius);
            }
        }
    }
}
