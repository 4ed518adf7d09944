/*
 * Sets off a full-screen blast. Start looks up the managers and the damage for stats row 5. Then
 * dropTheBomb damages every enHealth once, destroys every isDestructible object, and spawns
 * explosion copies at the four screen corners and the center. If the special upgrade is owned,
 * secondBlast runs after sndBlastTime: it clears shots again and adds one tinted center explosion,
 * but deals no damage.
 */
using UnityEngine;

public class bomb03 : MonoBehaviour {

	Color color = new Color (0, 255, 0);

	public GameObject bomb;
	
	public float damage;
	public float sndBlastTime;
	public int bombSnd;
	
	public int upgID;
	public bool upgraded;
	
	GameObject newBomb;
	
	WpnDataManager wpnDataManager;
	PlayerManager playerManager;
	MusicManager musicManager;

	// Use this for initialization
	void Start () {
		initialize();
		dropTheBomb();
	}
	
	void initialize () {
		wpnDataManager = FindObjectOfType<WpnDataManager>();
		playerManager = FindObjectOfType<PlayerManager>();
		musicManager = FindObjectOfType<MusicManager>();
		
		upgraded = wpnDataManager.spcUpgrades[upgID];
		
		getDamage();
	}
	
	void getDamage () {
		int upgLevel = wpnDataManager.msleBmbUpgrades[5,0];
		
		damage = wpnDataManager.msleBombStats[5].damage[upgLevel];
	}
	
	public void dropTheBomb () {
		dealDamage();
		clearShots();
		
		musicManager.playSE("SFX", bombSnd);
		musicManager.playSE("SFX", bombSnd);
		
		// newBomb is overwritten on each line, so only the last copy stays referenced. Example:
		// minX -8, maxX 8, minY -5, maxY 5 gives copies at (-8,5), (-8,-5), (8,5), (8,-5) and
		// (0,0).
		newBomb = Instantiate (bomb, new Vector3 (globalVars.Instance.minX, globalVars.Instance.maxY, transform.position.z), Quaternion.identity);
		newBomb = Instantiate (bomb, new Vector3 (globalVars.Instance.minX, globalVars.Instance.minY, transform.position.z), Quaternion.identity);
		newBomb = Instantiate (bomb, new Vector3 (globalVars.Instance.maxX, globalVars.Instance.maxY, transform.position.z), Quaternion.identity);
		newBomb = Instantiate (bomb, new Vector3 (globalVars.Instance.maxX, globalVars.Instance.minY, transform.position.z), Quaternion.identity);
		newBomb = Instantiate (bomb, new Vector3 ((globalVars.Instance.minX + globalVars.Instance.maxX) / 2f, (globalVars.Instance.minY + globalVars.Instance.maxY) / 2f, transform.position.z), Quaternion.identity);
		
		if (upgraded) {
			Invoke("secondBlast", sndBlastTime);
		}
	}
	
	void secondBlast () {
		clearShots();

		musicManager.playSE("SFX", bombSnd);
		
		newBomb = Instantiate (bomb, new Vector3 ((globalVars.Instance.minX + globalVars.Instance.maxX) / 2f, (globalVars.Instance.minY + globalVars.Instance.maxY) / 2f, transform.position.z), Quaternion.identity);
		newBomb.GetComponent<SpriteRenderer>().color = color;
	}
	
	void dealDamage () {
		// Damage is applied once, only to enemies that exist at this moment; enemies spawned later
		// are not hit.
		enHealth[] ehScripts = FindObjectsOfType(typeof(enHealth)) as enHealth[];
		
		foreach (enHealth ehScript in ehScripts) {
			ehScript.getDamaged(damage);
		}
	}
	
	void clearShots () {
		isDestructible[] idScripts = FindObjectsOfType(typeof(isDestructible)) as isDestructible[];
		
		foreach (isDestructible idScript in idScripts) {
			Destroy (idScript.gameObject);
		}
	}
}
