/*
 * Runs a barrier that fades with each player projectile hit and shatters once its alpha reaches
 * breakPnt. Hits only lower alpha, and FixedUpdate does the break check, so the break happens on
 * the next physics step. Breaking disables the collider, hides the sprites, scatters one shard per
 * spawn point, and destroys the object life seconds later.
 */
using UnityEngine;

public class iceBarrier : MonoBehaviour {
	public GameObject shard;
	public float fadeFactor;
	public float breakPnt;
	public float life;
	public GameObject[] spawnPnts;

	public int shatterSnd;
	
	/// <summary>
	/// Guards the break so that shatter runs once while the object waits to be destroyed.
	/// </summary>
	private bool broken;
	private float alpha;
	private Color color;
    private MusicManager musicManager;

    void Start() {
        musicManager = FindObjectOfType<MusicManager>();

        broken = false;
		alpha = 0.6f;
		color = new Color (255f, 255f, 255f);
		color.a = alpha;
		GetComponent<SpriteRenderer>().color = color;
	}

	void FixedUpdate() {
		if(alpha <= breakPnt && !broken) {
			broken = true;
			GetComponent<BoxCollider2D>().enabled = false;
			GetComponent<SpriteRenderer>().color = new Color (255f, 255f, 255f, 0f);
			Invoke("killMe", life);
			shatter();
		}
	}

	void OnTriggerEnter2D(Collider2D collision) {
		if(collision.gameObject.GetComponent<playerProjectile>()) {
			// Example: starting from 0.6 with fadeFactor 0.15 and breakPnt 0.2, alpha goes 0.45,
			// 0.3, 0.15, so the third hit breaks the barrier.
			alpha -= fadeFactor;
			color.a = alpha;
			GetComponent<SpriteRenderer>().color = color;
		}
	}

	void shatter() {
		float[] velocities = new float[] { -6f, -5f, -4f, -3f, -2f, -1f, 1f, 2f, 3f, 4f, 5f, 6f };
		int index;

        musicManager.playSE("SFX", shatterSnd);

        foreach (SpriteRenderer rend in GetComponentsInChildren<SpriteRenderer>()) {
            rend.color = new Color(255f, 255f, 255f, 0f);
        }

        foreach(GameObject pnt in spawnPnts) {
			// Random.Range with int bounds gives 0 to 11, matching the twelve speeds; no shard
			// gets zero sideways speed.
			index = Random.Range(0, 12);

			GameObject iceShard = Instantiate(shard, pnt.transform.position, Quaternion.identity);
			iceShard.GetComponent<Rigidbody2D>().velocity = new Vector2(velocities[index], -iceShard.GetComponent<enemyProjectile>().speed);
		}
	}

	void killMe() {
		Destroy(this.gameObject);
	}
}
