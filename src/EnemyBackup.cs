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
		// Firing chance per step is deltaTime times fireRate, so fireRate is roughly shots per
		// second; at 0.02 s and rate 2 the chance is 0.04.
		float fireCheck = Time.deltaTime * fireRate;
		if (Random.value < fireCheck) { fireProjectile(); }
	}

	void fireProjectile(){
		GameObject newProjectile = Instantiate (shot, new Vector3 (transform.position.x, transform.position.y), Quaternion.identity);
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
            // The values from before the first freeze are restored after the freeze time.
            Invoke("restoreSpeed", freezeShot.getFreezeTime());
        }
        if (blast)
        {
            getDamaged(blast.getDamage());
        }
    }

	void killEnemy(playerProjectile shot){
		shot.destroyShot ();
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
        // spawner; an enemy of it that is still frozen holds the speed from before.
        currentSpeed = gameObject.GetComponentInParent<EnemySpawner>().speed;
        foreach (EnemyBackup frozen in gameObject.GetComponentInParent<EnemySpawner>().GetComponentsInChildren<EnemyBackup>())
            if (frozen.IsInvoking("restoreSpeed")) currentSpeed = frozen.currentSpeed;
        if (!IsInvoking("restoreSpeed")) currentColor = gameObject.GetComponent<SpriteRenderer>().color;
    }

    void setFreezeValues(freezingShot freezeShot)
    {
        gameObject.GetComponentInParent<EnemySpawner>().speed = freezeShot.getFreezeSpeed();
        gameObject.GetComponent<SpriteRenderer>().color = freezeShot.getFreezeColor();
    }

    void OnDestroy()
    {
        // A frozen enemy that dies gives its spawner the speed back.
        if (IsInvoking("restoreSpeed")) restoreSpeed();
    }

    void restoreSpeed()
    {
        gameObject.GetComponentInParent<EnemySpawner>().speed = currentSpeed;
        gameObject.GetComponent<SpriteRenderer>().color = currentColor;
    }
}
