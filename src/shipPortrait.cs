/*
 * Sets the portrait image to the ship sprite for the active player when the scene starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class shipPortrait : MonoBehaviour {

	public Sprite[] ships;

	public GameObject portrait;

	private PlayerManager playerManager;

	// Use this for initialization
	void Start () {
	
		playerManager = FindObjectOfType<PlayerManager>();
	
		IDplayer ();

	}
	

	void IDplayer () {

		// activePlayer is 1-based, so player 1 uses ships[0].
		portrait.GetComponent<Image> ().sprite = ships [playerManager.activePlayer-1];
	
	}
}
