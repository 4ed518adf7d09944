/*
 * On Start, spawns one projectile padding units below itself, plus a second at twice that distance
 * when special upgrade upgID is owned.
 */
using UnityEngine;

public class vulcanGun : MonoBehaviour
{
    public GameObject projectile;
    public float padding;
    public bool upgraded;
    public int upgID;

    private WpnDataManager wpnDataManager;
    private GameObject newProjectile;


    // Start is called before the first frame update
    void Start()
    {
        wpnDataManager = FindObjectOfType<WpnDataManager>();

        upgraded = wpnDataManager.spcUpgrades[upgID];

        newProjectile = Instantiate(projectile, new Vector2(this.transform.position.x, this.transform.position.y - padding), Quaternion.identity);

        if (upgraded)
        {
            // E.g. at y = 1 with padding 0.4, the shots sit at 0.6 and 0.2.
            newProjectile = Instantiate(projectile, new Vector2(this.transform.position.x, this.transform.position.y - (2f*padding)), Quaternion.identity);
        }
    }
}
