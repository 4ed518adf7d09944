/*
 * Writes the player's score into the attached Text at start, then resets it; reading first keeps
 * the final score on screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class gameEndScreen : MonoBehaviour {
    private PlayerManager playerManager;

	// Use this for initialization
	void Start () {
        playerManager = FindObjectOfType<PlayerManager>();
        Text txt = GetComponent<Text>();
        txt.text = playerManager.playerScore.ToString();
        playerManager.resetScore();
	}
}
