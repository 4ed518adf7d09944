/*
 * Adds scoreValue to the player's score and credits when this object is destroyed, and shows that
 * value as a text object on the scene's canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScorePopUp : MonoBehaviour {
	
	//global vars
	public GameObject scoreHolder;
	public int scoreValue;
	/// <summary>
	/// When set, the text appears at (10, 9) instead of where this object was.
	/// </summary>
	public bool spawnAtCenter;

	//local vars
	private Canvas canvas;
	private GameObject newScoreHolder;

	private PlayerManager playerManager;
	
	//stores on which position should the text be placed
	private Vector3 currentLocation;

	void Awake () {

		playerManager = FindObjectOfType<PlayerManager>();
		canvas = FindObjectOfType<Canvas>();
	
	}

	void OnDestroy () {
		
		if (spawnAtCenter) {
			currentLocation = new Vector2(10, 9);
		}
		else {
			currentLocation = transform.position;
		}

		//Add score to score text
		newScoreHolder = Instantiate(scoreHolder, currentLocation, Quaternion.identity);
		newScoreHolder.GetComponent<Text>().text = scoreValue.ToString();
		// Passing false keeps the local position rather than the world position, so the position
		// is set again below.
		newScoreHolder.transform.SetParent(canvas.transform, false);

		newScoreHolder.transform.position = currentLocation;

		// Runs on any destruction, so each destroyed instance adds its value once to both totals.
		playerManager.playerScore += scoreValue;
		playerManager.playerCredits += scoreValue;
	}
}
