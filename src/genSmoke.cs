/*
 * Adds damage smoke to an enemy once its health falls to half. Each physics step compares
 * enHealth's health with the value recorded at Start. While it is at or below half, a burst of
 * cloudsPerIteration clouds appears at random points inside the sprite bounds, and the next burst
 * waits cooldown seconds. The first time this happens, the starfield is also switched through
 * starsManager unless preventCritStars is set.
 */
using UnityEngine;

public class genSmoke : MonoBehaviour {

    public GameObject smokeGO;
    public float cooldown;
    public int cloudsPerIteration; // how many clouds should be generated each time
    public bool preventCritStars;

    private float maxHealth;

    //Sprite values for random gen
    private float width;
    private float height;

    //Random pos related
    private float rdmX, rdmY;
    private int quadrant;

    private bool canSmoke;
    private bool accelStars;

    void Start() {
        // Start runs after enHealth's Awake on the same object, so maxHealth already includes the
        // zone bonus added there.
        maxHealth = GetComponent<enHealth>().health;
        width = GetComponent<Renderer>().bounds.size.x / 2;
        height = GetComponent<Renderer>().bounds.size.y / 2;
        canSmoke = true;
    }

    void FixedUpdate() {
        // start smoking once health drops to half
        if (GetComponent<enHealth>().health <= maxHealth * 0.5 && canSmoke) {
            generateSmoke();
            canSmoke = false;
            Invoke("refreshSmoke", cooldown);

            // accelStars makes switchStars run only once per object, however many bursts follow.
            if (!accelStars && !preventCritStars) {
                accelStars = true;

                if (FindObjectOfType<starsManager>())
                    FindObjectOfType<starsManager>().switchStars();
            }
        }
    }

    private void generateSmoke() {
        for (int i = 0; i < cloudsPerIteration; ++i) {
            rdmX = Random.Range(0.0f, width);
            rdmY = Random.Range(0.0f, height);

            // Integer Range leaves out 4, so one of four quadrants around the centre is chosen by
            // the signs of the offsets.
            quadrant = Random.Range(0, 4);

            //randomly choose a placing quadrant to instantiate a new cloud
            switch (quadrant) {
                case 0:
                    Instantiate(smokeGO,
                        new Vector2((this.transform.position.x + rdmX), (this.transform.position.y + rdmY)),
                        Quaternion.identity);
                    break;

                case 1:
                    Instantiate(smokeGO,
                        new Vector2((this.transform.position.x - rdmX), (this.transform.position.y + rdmY)),
                        Quaternion.identity);
                    break;

                case 2:
                    Instantiate(smokeGO,
                        new Vector2((this.transform.position.x - rdmX), (this.transform.position.y - rdmY)),
                        Quaternion.identity);
                    break;

                case 3:
                    Instantiate(smokeGO,
                        new Vector2((this.transform.position.x + rdmX), (this.transform.position.y - rdmY)),
                        Quaternion.identity);
                    break;

                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Runs from Invoke after cooldown seconds. The next burst happens on the following step if
    /// health is still at or below half.
    /// </summary>
    private void refreshSmoke() {
        canSmoke = true;
    }
}
