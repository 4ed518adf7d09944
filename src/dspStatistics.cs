using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the player's statistics. Deaths, score and the rescued count are read once in Start.
/// Upgrades and saves are refreshed every physics step, since they can change while this screen is
/// open.
/// </summary>
public class dspStatistics : MonoBehaviour {

    public Text deathsTxt;      //Reference to the deaths text component
    public Text upgradesTxt;    //Reference to the upgrades text component
    public Text savesTxt;       //Reference to the saves text component
    public Text scoreTxt;       //Reference to the score text component
    public Text dogTxt;         //Reference to the rescued text component

    private PlayerManager playerManager;    //Reference to the player manager

	// Use this for initialization
	void Start ()
    {
        playerManager = FindObjectOfType<PlayerManager>();
        displayValues();
    }

    //This display the current values in the screen
    private void displayValues()
    {
        upgradesTxt.text = playerManager.stUpgrades.ToString();
        deathsTxt.text = playerManager.stDeaths.ToString();
        savesTxt.text = playerManager.stSaves.ToString();
        scoreTxt.text = playerManager.playerScore.ToString();
        dogTxt.text = playerManager.stLaikas.ToString();
    }

    /// <summary>
    /// This only refreshes the two values that buying or saving can change on this screen.
    /// </summary>
    void FixedUpdate()
    {
        upgradesTxt.text = playerManager.stUpgrades.ToString();
        savesTxt.text = playerManager.stSaves.ToString();
    }
}
