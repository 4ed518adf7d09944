/*
 * Sends a burst of beams up the screen. Start reads the upgrade flag and sends one cleaning beam
 * from the bottom center. A coroutine then spawns maxBeams beams at random bottom positions, one
 * every timeBetweenShots seconds, and destroys this object after the last wait.
 */
using UnityEngine;
using System.Collections;

public class beamShower : MonoBehaviour {

	public GameObject beam;
	public GameObject cleaningBeam;
	public Sprite[] beamColors;
	
	public int maxBeams;
	public int upgID;
	public float timeBetweenShots;
	
	public bool upgraded;
	
	int randomColor;
	
	WpnDataManager wpnDataManager;
	
	float randomX;

	// Use this for initialization
	void Start () {
		wpnDataManager = FindObjectOfType<WpnDataManager>();
		
		upgraded = wpnDataManager.spcUpgrades[upgID];
		if (upgraded) {
			// Adds half, truncated: 10 becomes 15 and 7 becomes 10.
			maxBeams += (int)(maxBeams * 0.5f);
		}
		
		sendInitialBeam();
		StartCoroutine(beginRoutine());
	}
	
	void sendInitialBeam () {
		float centerX = (globalVars.Instance.minX + globalVars.Instance.maxX) / 2f;
		Instantiate (cleaningBeam, new Vector2 (centerX, globalVars.Instance.minY), Quaternion.Euler(0, 0, 90));
	}
	
	IEnumerator beginRoutine () {
		for (int i = 0; i < maxBeams; i++) {
			instantiateBeam();
			yield return new WaitForSeconds(timeBetweenShots);
		}
		
		Destroy (gameObject);
	}
	
	void instantiateBeam () {
		randomizeColor();
		randomX = Random.Range(globalVars.Instance.minX, globalVars.Instance.maxX);
		Instantiate (beam, new Vector2 (randomX, globalVars.Instance.minY), Quaternion.identity);
	}
	
	void randomizeColor () {
		// With ints, Random.Range excludes the upper bound, so indexes 0 to 6 are picked and
		// beamColors needs at least seven sprites.
		randomColor = Random.Range(0, 7);
		// The sprite is set on the source object before Instantiate, so each clone takes the color
		// chosen just before it.
		beam.GetComponent<SpriteRenderer>().sprite = beamColors[randomColor];
	}
}
