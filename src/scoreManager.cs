using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Redraws the credit total on every physics step.
/// </summary>
public class scoreManager : MonoBehaviour {

	public Text creditsText;
	private PlayerManager playerManager;

	// Use this for initialization
	void Start () {
		playerManager = FindObjectOfType <PlayerManager>();
	}

	// Update is called once per frame
	void FixedUpdate () {
		// Fails with a null reference until Start has found the PlayerManager.
		creditsText.text = "CREDITS: " + playerManager.playerCredits.ToString ();
	}
}
