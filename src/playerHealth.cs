using UnityEngine;

/// <summary>
/// Applies enemy shots and crash damage to shields first and then armour, with hit and spawn
/// invulnerability, a damage flash and the death sequence.
/// </summary>
public class playerHealth : MonoBehaviour {

	//Global vars.
	public GameObject explosion;
	public int shiledHitSnd;
	public int armorHitSnd;
	public int deathSnd;

	public float invulTime;
	public float dmgTime;
	public float spawninvulTime;

	//Change sprite colors declaration.
	public Color dmgColor;
	private Color originalColor;
	
	//Private vars.
	private MusicManager musicManager;
	private LevelManager levelManager;
	private WpnDataManager wpnDataManager;
	private PlayerManager playerManager;
	private playerShipSpawner pSpawner;
	private checkLaika chkLaika;
	private lifesManager lifeManager;
	
	//Invulnerability Check.
	private bool isDamaged;
	private bool spawnInvul;

	//Initialization.
	void Start () {
		initialize ();
	}
	
	void initialize () {
		
		//Inicializar componentes privados.
		musicManager = FindObjectOfType<MusicManager>();
		levelManager = FindObjectOfType<LevelManager>();
		wpnDataManager = FindObjectOfType<WpnDataManager>();
		playerManager = FindObjectOfType<PlayerManager>();
		pSpawner = FindObjectOfType<playerShipSpawner>();
		chkLaika = FindObjectOfType<checkLaika>();

		originalColor = GetComponent<SpriteRenderer>().color;

		isDamaged = false;

		// Spawn invulnerability blocks all damage, shots and crashes alike, for spawninvulTime
		// seconds.
		spawnInvul = true;
		getShipStats ();
		Invoke ("loseSpawnInvul", spawninvulTime);
	}

	void loseSpawnInvul () {
		spawnInvul = false;
	}
	
	//We get HP from the wpnDataManager and store it in the playerManager.
	void getShipStats () {

		//Assigns the Shield component according to the stats stored in the wpnDataManager.
		int shieldsTier = wpnDataManager.shipUpgrades[GetComponent<PlayerShip>().shipType-1,0];
		// Upgrade column 0 is the shield tier and column 1 the armour tier, for the 1-based ship
		// type. The starting values also become the maximums.
		playerManager.playerShields = wpnDataManager.shipStats[GetComponent<PlayerShip>().shipType-1].shields[shieldsTier];
		playerManager.maxShields = playerManager.playerShields;
		
		//Assigns the Health component according to the stats stored in the wpnDataManager.
		int armorTier = wpnDataManager.shipUpgrades[GetComponent<PlayerShip>().shipType-1,1];
		playerManager.playerHealth = wpnDataManager.shipStats[GetComponent<PlayerShip>().shipType-1].armor[armorTier];
		playerManager.maxHealth = playerManager.playerHealth;

	}

	//Takes damage from a projectile.
	void OnTriggerEnter2D(Collider2D collision) {

		//Detects if the obstacle is an enemy projectile or not.
		enemyProjectile shot = collision.GetComponent<enemyProjectile>();

		//Takes damage if the obstacle is an enemy projectile and the player is not in invulnerability time.
		if (shot && !isDamaged && !spawnInvul){
				
			takeDamage(shot);			
		}

	}

	/// <summary>
	/// While a shot keeps overlapping, damage repeats each time isDamaged clears after invulTime.
	/// </summary>
	void OnTriggerStay2D(Collider2D collision) {
		
		//Detects if the obstacle is an enemy projectile or not.
		enemyProjectile shot = collision.GetComponent<enemyProjectile>();
		
		//Takes damage if the obstacle is an enemy projectile and the player is not in invulnerability time.
		if (shot && !isDamaged && !spawnInvul){
			
			takeDamage(shot);			
		}
		
	}

	
	void takeDamage(enemyProjectile shot) {

		//If the shot is a special, it can't be destroyed.
		if (!shot.gameObject.GetComponent<isInvulnerable>()) {
			// Shots carrying isInvulnerable stay alive after hitting.
			shot.destroyShot();
		}

		//Timer of invulnerability time.
		isDamaged = true;
		// Set before the damage is applied, so further contacts are ignored until invulTime
		// passes.
		Invoke("setInvulnerability", invulTime);
		
		//Check if the player got hit. The player loses the Perfect Game.
		if (chkLaika != null) {
			chkLaika.losePerfectGame();
		}
		
		//If the robot has shields, they absorb the damage.
		if (playerManager.playerShields > 0){
			
			// Shields absorb the whole shot and any excess is dropped; 5 shields hit for 20 end at
			// 0 with armour unchanged.
			playerManager.playerShields -= shot.getDamage();	
			musicManager.playSE("SFX", shiledHitSnd);
			
			//Se queda en cero
			if (playerManager.playerShields < 0){
				playerManager.playerShields = 0;
			}
		}
		//Shields off, but robot has armor.
		//Deals the damage.
		else {
			
			//Reduce the Health by the damage of the shot.
			playerManager.playerHealth -= shot.getDamage();
			
			//Recheck the robot HP.
			//If equal to cero, sends the robot to the DeathSequence.
			if (playerManager.playerHealth <= 0){
				// Armour at zero or below triggers death.
				deathSequence();
			}
			//Play the hit sound.
			//Declare the damaged state so the player cannot get damaged next frame.
			else {
				musicManager.playSE("SFX", armorHitSnd);
				dmgEffect();
			}
		}
	
	}
	
	//Destroyer takes direct damage, without damaging the shield.
	public void takeCrashDmg (int dmg) {

		//Blocked in invulner
		if (!spawnInvul) {
		
			// Crash damage respects only spawn invulnerability, not the hit window, and does not
			// start one.
			if (chkLaika != null) {
				chkLaika.losePerfectGame();
			}
			
			if (playerManager.playerShields > 0){
				
				playerManager.playerShields -= dmg;
				musicManager.playSE("SFX", shiledHitSnd);
				
				//Se queda en cero
				if (playerManager.playerShields < 0){
					playerManager.playerShields = 0;
				}
			}
			//Shields off, but robot has armor.
			//Deals the damage.
			else {
				
				playerManager.playerHealth -= dmg;
				
				//Recheck the robot HP.
				//If equal to cero, sends the robot to the DeathSequence.
				if (playerManager.playerHealth <= 0){
					deathSequence();
				}
				//Play the hit sound.
				//Declare the damaged state so the player cannot get damaged next frame.
				else {
					musicManager.playSE("SFX", armorHitSnd);
					dmgEffect();
				}
			}

		}
		
	}
	
	//Enable damage
	void setInvulnerability () {
		isDamaged = false;
	}
	
	//apply the effect on the sprite, to indicate it got hit.
	void dmgEffect () {
		
		//Change the color.
		GetComponent<SpriteRenderer>().color = dmgColor;
		
		Invoke("refreshColor", dmgTime);
	}
	
	//Returns the sprite colors as defined in the Editor.
	void refreshColor() {
		// Checked because the delayed call may run after the renderer has gone.
		if (GetComponent<SpriteRenderer>()) {
			GetComponent<SpriteRenderer>().color = originalColor;
		}
	}
	
	//Palyer killing routine.
	public void deathSequence () {
		
		// Sets health to exactly 0 and spends one life before the spawner removes the ship.
		playerManager.playerHealth = 0;
		playerManager.crntLifes--;

		Instantiate(explosion, transform.position, Quaternion.identity);
		pSpawner.killPlayer ();
	}
}
