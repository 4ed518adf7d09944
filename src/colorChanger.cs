/*
 * Tints the attached Image once at start with the colors entry for the active player, so player 1
 * uses colors[0].
 */
using UnityEngine;
using UnityEngine.UI;

public class colorChanger : MonoBehaviour {
    public Color[] colors;

    private PlayerManager playerManager;

	// Use this for initialization
	void Start () {
        playerManager = FindObjectOfType<PlayerManager>();
        changeColor();
	}
	
    private void changeColor(){
        GetComponent<Image>().color = colors[playerManager.activePlayer - 1];
    }
}
