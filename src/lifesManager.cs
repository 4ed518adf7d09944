/*
 * Shows the player's spare lives in a UI text each physics step, and lets other code refill them
 * to the maximum.
 */
using UnityEngine;
using UnityEngine.UI;

public class lifesManager : MonoBehaviour {

	public Text lifes;
	private PlayerManager playerManager;
	public int[] maximumLives = {5, 3, 1};

	// Use this for initialization
	void Start () {
		playerManager = FindObjectOfType <PlayerManager>();
	}

	// Update is called once per frame
	void FixedUpdate () {
		if (playerManager.crntLifes <= 0) {
			lifes.text = "x0";
		} else {
			// The life in play is not counted: 3 lives shows x2.
			lifes.text = "x" + (playerManager.crntLifes - 1).ToString ();
		}
	}

	public void refillLives(){
		playerManager = FindObjectOfType <PlayerManager> ();
		playerManager.crntLifes = playerManager.maxLives;
	}
}
