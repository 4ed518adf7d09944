using UnityEngine;

public class sentry : MonoBehaviour {
    public GameObject spreadGO, laserGO, trackerGO;
    public GameObject laserPod;
    public Vector2 startPos;
    /// <summary>
    /// Horizontal velocities for the four spread shots, each sent downward at the projectile's own
    /// speed.
    /// </summary>
    private float[] spreadDirs = new float[] { -6, -2, 2, 6 }; //spreadShot based on mainship

	void Start () {
        // Sets the start position directly, overriding where the sentry was spawned.
        transform.position = startPos;
	}
	
	public void spread () {
        foreach (float temp in spreadDirs) {
            var ref_temp = Instantiate(spreadGO, transform.position, Quaternion.identity);
            ref_temp.GetComponent<Rigidbody2D>().velocity = new Vector2(temp, -ref_temp.GetComponent<enemyProjectile>().speed);
        }
	}

    public void tracker () {
        Instantiate(trackerGO, transform.position, Quaternion.identity);
    }

    public void laser () //only called when they are already on the row;
    {
        // The laser spawns 6 units below the sentry.
        Instantiate(laserGO, new Vector2(transform.position.x, transform.position.y - 6), Quaternion.identity); //for now, just straight down;
    }
}
