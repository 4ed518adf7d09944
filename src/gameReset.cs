/*
 * Prepares a new game when its scene starts: weapon data and zone entities are reset, then
 * PlayerManager's score, credits, nodes, lives and stat counters are overwritten from inspector
 * values, with the starting lives also set as the maximum.
 */
using UnityEngine;

public class gameReset : MonoBehaviour {
    public int initCredits;
    public int initNodes;
    public int lifes;
    public int initScore;
    public int zoneID;

    private WpnDataManager wpnDataManager;
    private PlayerManager playerManager;
    private ZoneManager zoneManager;

	// Use this for initialization
	void Start () {
        wpnDataManager = FindObjectOfType<WpnDataManager>();
        playerManager = FindObjectOfType<PlayerManager>();
        zoneManager = FindObjectOfType<ZoneManager>();

        wpnDataManager.resetAll();              // Reset all stuff
        zoneManager.initiateEntities();

        playerManager.playerScore = initScore;      // Reset playerData for a new game
        playerManager.playerCredits = initCredits;
        playerManager.playerNodes = initNodes;
        playerManager.crntLifes = lifes;
        playerManager.maxLives = lifes;
        playerManager.stUpgrades = 0;
        playerManager.stDeaths = 0;
        playerManager.stSaves = 0;
        playerManager.stLaikas = 0;
        // Sets the zone the run starts from; connectorState compares against this value.
        playerManager.nextZone = zoneID;
	}
}
