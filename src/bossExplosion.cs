/*
 * Runs a boss's death sequence once enHealth sets startExplosion. On every physics step after
 * that, the boss is recoloured, its movement is stopped, the assigned script is destroyed, and
 * explosionRate small explosions appear at random points inside its sprite bounds while cooldown
 * drops by 0.02. On the first such step, the player's health script and colliders are also
 * switched off and every other enHealth ship takes lethal damage. When cooldown reaches zero, a
 * large explosion is spawned, zone progress goes to ZoneManager, and the boss is destroyed.
 */
using UnityEngine;

public class bossExplosion : MonoBehaviour {

    /* This script sets a boss ship destroyed, spreading
    its explosions across multiple frames */

    public GameObject explosionGO;
    public GameObject finalExplosionGO;
    /// <summary>
    /// Counts down by 0.02 per step. For example, 1.0 gives about 50 rounds of small explosions
    /// before the final one.
    /// </summary>
    public float cooldown;
    public int explosionRate; // how many explosions should be generated
    public Color deathColor;
    /// <summary>
    /// Whatever component is assigned here is destroyed once the death sequence starts.
    /// </summary>
    public Component script;
    public bool startExplosion;

    //Sprite values for random gen
    private float width;
    private float height;

    //Random pos related
    private float rdmX, rdmY;
    private int quadrant;

    //boss related
    private bool healthDepleted;

    private bool deactivateDmg;

    private ZoneManager zoneManager;
    private PlayerManager playerManager;

    void Start() {
        // Half of the rendered size, so random offsets up to these values keep explosions within
        // the sprite's box around its position.
        width = GetComponent<Renderer>().bounds.size.x / 2;
        height = GetComponent<Renderer>().bounds.size.y / 2;
        healthDepleted = false;
        zoneManager = FindObjectOfType<ZoneManager>();
        playerManager = FindObjectOfType<PlayerManager>();
    }

	void FixedUpdate () {
        // start explosion
        if(this.startExplosion) {

            // healthDepleted is never cleared, so once set, the countdown runs to the final
            // explosion.
            healthDepleted = true;
            GetComponent<SpriteRenderer>().color = deathColor;
            // Needs a horizontalMove on the boss, because GetComponent's result is used directly.
            GetComponent<horizontalMove>().canMove = false;
            Destroy(script);
            
            // destroy small ships when spawned
            if(!deactivateDmg) {
                // dontDmgPlayer sets deactivateDmg, so switching off the player and sweeping the
                // small ships happen only on the first step.
                dontDmgPlayer();
                destroySmallShips();
            }
            
        }

        // The countdown ends at or below zero with the final explosion.
        if (healthDepleted && cooldown > 0.0) {
            // Both checks run in the same step. For example, with cooldown at 0.01, genExplosion
            // lowers it to -0.01 and genFinalExplosion runs in that same step.
            genExplosion();
        }

        if (healthDepleted && cooldown <= 0.0) {
            genFinalExplosion();
        }
	}

    private void destroySmallShips() {
        var shipList = FindObjectsOfType(typeof(enHealth)) as enHealth[];

        foreach(enHealth ship in shipList) {
            if(!ship.gameObject.GetComponent<Boss>()) {
                // Each non-boss ship takes 9999 damage, which goes through getDamaged and so runs
                // its normal death handling.
                ship.getDamaged(9999);
            }
        }
    }

    private void dontDmgPlayer() {
        // declare it deactivated so it only
        // performs the function once
        deactivateDmg = true;
        
        // perform player deactivation
        playerHealth player = FindObjectOfType<playerHealth>();

        // The player may already be gone. Each part is switched off only if it is present.
        if(player) {
            if(player.gameObject.GetComponent<playerHealth>()) {
                player.gameObject.GetComponent<playerHealth>().enabled = false;
            }

            if(player.gameObject.GetComponent<PolygonCollider2D>()) {
                player.gameObject.GetComponent<PolygonCollider2D>().enabled = false;
            }


            // GetComponentInChildren checks the player object itself before its children, so the
            // first CircleCollider2D found is the one switched off.
            if (player.gameObject.GetComponentInChildren<CircleCollider2D>()) {

                player.gameObject.GetComponentInChildren<CircleCollider2D>().enabled = false;
            }
        }
    }

    private void genExplosion() {
        for (int i = 0; i < explosionRate; ++i) {
            rdmX = Random.Range(0.0f, width);
            rdmY = Random.Range(0.0f, height);

            // Integer Random.Range leaves out the upper bound, so quadrant is 0 to 3. Each case
            // mirrors the offset into a different corner by flipping the signs of rdmX and rdmY.
            quadrant = Random.Range(0, 4);

            //randomly choose a placing quadrant to instantiate a new explosion
            switch (quadrant) {
                case 0:
                    GameObject explosion1 = Instantiate(explosionGO,
                        new Vector2((this.transform.position.x + rdmX), (this.transform.position.y + rdmY)),
                        Quaternion.identity);
                    // Sorting order 1 draws the explosion above sprites on the same layer that are
                    // left at order 0.
                    explosion1.GetComponent<Renderer>().sortingOrder = 1;
                    break;

                case 1:
                    GameObject explosion2 = Instantiate(explosionGO,
                        new Vector2((this.transform.position.x - rdmX), (this.transform.position.y + rdmY)),
                        Quaternion.identity);
                    explosion2.GetComponent<Renderer>().sortingOrder = 1;
                    break;

                case 2:
                    GameObject explosion3 = Instantiate(explosionGO,
                        new Vector2((this.transform.position.x - rdmX), (this.transform.position.y - rdmY)),
                        Quaternion.identity);
                    explosion3.GetComponent<Renderer>().sortingOrder = 1;
                    break;

                case 3:
                    GameObject explosion4 = Instantiate(explosionGO,
                        new Vector2((this.transform.position.x + rdmX), (this.transform.position.y - rdmY)),
                        Quaternion.identity);
                    explosion4.GetComponent<Renderer>().sortingOrder = 1;
                    break;

                default:
                    break;
            }
        }

        // The amount taken off each call is fixed, whatever Time.fixedDeltaTime is, so the real
        // duration depends on the length of the physics step.
        cooldown-=0.02f;
    }

    private void genFinalExplosion() {

        GameObject bigExplosion = Instantiate(finalExplosionGO,
            this.transform.position, Quaternion.identity);

        bigExplosion.GetComponent<Renderer>().sortingOrder = 1;

        // Zone status is recorded before Destroy, which takes effect only at the end of the frame.
        updateZoneStatus();
        Destroy(this.gameObject);
    }

    private void updateZoneStatus() {

        // gameType 1 clears the tier for the current zone. Any other type passes status 3 to
        // updateStatus.
        if (playerManager.gameType == 1)
            zoneManager.clearTier(playerManager.nextZone);
        else
            zoneManager.updateStatus(playerManager.nextZone, 3);
    }
}
