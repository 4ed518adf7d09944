using UnityEngine;

public class EnemyBackup : MonoBehaviour {

	public float health;
	public float shotSpeed;
	public float fireRate;
	public int scoreValue;
	public GameObject shot;
	//sounds
	public AudioClip deathSnd;
	public AudioClip fireSnd;
	public AudioClip hitSnd;

	//variables for changing temporarily
	private float currentSpeed;
	private Color currentColor;

	private scoreManager scoreManager;

	// Use this for initialization
	void Start () {
		// Requires an object named scoreText carrying scoreManager.
		this.scoreManager = GameObject.Find ("scoreText").GetComponent<scoreManager> ();
	}

	void FixedUpdate() {
		float dt = Time.deltaTime;
		// Firing chance per step is deltaTime times fireRate, so fireRate is roughly shots per
		// second; at 0.02 s and rate 2 the chance is 0.04.
		float fireCheck = Time.deltaTime * fireRate;
		if (Random.value < fireCheck) { fireProjectile(); }
	}

	void fireProjectile(){
		GameObject newProjectile = Instantiate (shot, new Vector3 (transform.position.x, transform.position.y), Quaternion.identity) as GameObject;
		newProjectile.GetComponent<Rigidbody2D> ().velocity = new Vector3 (0, -shotSpeed);
		AudioSource.PlayClipAtPoint (fireSnd, transform.position, 0.2f);
	}

	/// <summary>
	/// One collider may carry several of these components, and each present effect applies.
	/// </summary>
	void OnTriggerEnter2D (Collider2D collision){
		playerProjectile shot = collision.GetComponent<playerProjectile> ();
        freezingShot freezeShot = collision.GetComponent<freezingShot>();
        damageBlast blast = collision.GetComponent<damageBlast>();
		if (shot) {
			killEnemy (shot);
        }
        if (freezeShot)
        {
            getCurrentValues();
            setFreezeValues(freezeShot);
            // The values saved just before are restored after the freeze time; a second freeze
            // before then saves the frozen speed as the one to restore.
            Invoke("restoreSpeed", freezeShot.getFreezeTime());
        }
        if (blast)
        {
            getDamaged(blast.getDamage());
        }
    }

	/// <summary>
	/// Damage is subtracted here and again inside getDamaged, so a shot removes twice its damage.
	/// </summary>
	void killEnemy(playerProjectile shot){
		shot.destroyShot ();
		health -= shot.getDamage ();
		getDamaged (shot.getDamage ());
	}

	public void getDamaged(float damage){
		health -= damage;
		if (health <= 0) {
			AudioSource.PlayClipAtPoint (deathSnd, transform.position, 1f);
			Destroy (gameObject);
		} else {
			AudioSource.PlayClipAtPoint (hitSnd, transform.position, 1f);
		}
    }

    void getCurrentValues()
    {
        // Speed lives on the parent EnemySpawner, so freezing slows every enemy under that
        // spawner.
        currentSpeed = gameObject.GetComponentInParent<EnemySpawner>().speed;
        currentColor = gameObject.GetComponent<SpriteRenderer>().color;
    }

    void setFreezeValues(freezingShot freezeShot)
    {
        gameObject.GetComponentInParent<EnemySpawner>().speed = freezeShot.getFreezeSpeed();
        gameObject.GetComponent<SpriteRenderer>().color = freezeShot.getFreezeColor();
    }

    void restoreSpeed()
    {
        gameObject.GetComponentInParent<EnemySpawner>().speed = currentSpeed;
        gameObject.GetComponent<SpriteRenderer>().color = currentColor;
    }
}
