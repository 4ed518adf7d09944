/*
 * On Start, spawns two projectiles at ±padding from its own x with velocities (x1, y1) and (x2,
 * y2). When special upgrade upgID is owned, it adds two more at ±2×padding with (x3, y3) and (x4,
 * y4).
 */
using UnityEngine;

public class spreadGun : MonoBehaviour
{
    public GameObject projectile;
    public float x1;
    public float y1;
    public float x2;
    public float y2;
    public float x3;
    public float y3;
    public float x4;
    public float y4;
    public float padding;
    public bool upgraded;
    public int upgID;

    private WpnDataManager wpnDataManager;
    private GameObject newProjectile1;
    private GameObject newProjectile2;
    private GameObject newProjectile3;
    private GameObject newProjectile4;

    // Start is called before the first frame update
    void Start()
    {
        wpnDataManager = FindObjectOfType<WpnDataManager>();

        upgraded = wpnDataManager.spcUpgrades[upgID];

        // E.g. at x = 1 with padding 0.25, the pair sits at 0.75 and 1.25, and the upgraded pair
        // at 0.5 and 1.5.
        newProjectile1 = Instantiate(projectile, new Vector2(this.transform.position.x - padding, this.transform.position.y), Quaternion.identity);
        // Velocity is set on each copy's Rigidbody2D, so the projectile prefab needs one.
        newProjectile1.GetComponent<Rigidbody2D>().velocity = new Vector2(x1, y1);
        newProjectile2 = Instantiate(projectile, new Vector2(this.transform.position.x + padding, this.transform.position.y), Quaternion.identity);
        newProjectile2.GetComponent<Rigidbody2D>().velocity = new Vector2(x2, y2);

        if (upgraded)
        {
            newProjectile3 = Instantiate(projectile, new Vector2(this.transform.position.x - (2 * padding), this.transform.position.y), Quaternion.identity);
            newProjectile3.GetComponent<Rigidbody2D>().velocity = new Vector2(x3, y3);
            newProjectile4 = Instantiate(projectile, new Vector2(this.transform.position.x + (2 * padding), this.transform.position.y), Quaternion.identity);
            newProjectile4.GetComponent<Rigidbody2D>().velocity = new Vector2(x4, y4);
        }

    }
}
