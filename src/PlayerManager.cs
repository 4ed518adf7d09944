/*
 * Keeps the player's run state in one persistent component and moves it to and from three binary
 * save slots. Awake leaves a single instance alive across scene loads, and Start looks up the
 * ZoneManager and WpnDataManager that Save and Load read and write. Save copies the fields, plus
 * the upgrade and zone arrays, into a PlayerData and serializes it. Load reverses the copy, has
 * WpnDataManager rebuild its stat lists from the restored arrays, then hands the saved position to
 * the ship spawner. Other scripts adjust the counters through the update methods.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerManager : MonoBehaviour {

    /// <summary>
    /// Refers to the instance kept by Awake and stays null until the first Awake runs.
    /// </summary>
    public static PlayerManager playerManager;

    public int initialAmmo;

    public float power = 1.0f;

    public int playerHealth;
    public int playerShields;

    public int playerAmmo;
    public int playerSecAmmo;

    public int playerMissiles;
    public int playerBombs;

    public int maxAmmo;
    public int maxSAmmo;

    public int maxMsles;
    public int maxBombs;

    public int maxHealth;
    public int maxShields;

    public int nextZone;

    public int playerScore;

    public int playerCredits;

    public int saveSlot;              

    public int difficulty;   
    
    public int gameType;

    public int playerShip;

    public int playerNodes;

    public int playerWpn1;

    public int playerWpn2;

    public int maxLives;
    public int crntLifes;

    public int securityLevel;

    public int playerShells;

    public int activePlayer;

    public int stDeaths;
    public int stUpgrades;
    public int stSaves;
    public int stLaikas;

    public string sceneName;

    public float posX;
    public float posY;
    public float posZ;

    /// <summary>
    /// Full path chosen by the slot switch in Save or Load. It keeps the last chosen path between
    /// calls, so a slot outside 1–3 reuses it.
    /// </summary>
    private string slotDataFile;

    private WpnDataManager wpnDataManager;
    private ZoneManager zoneManager;

    /// <summary>
    /// Lives per difficulty, indexed by level minus one: level 1 gives 5, level 2 gives 3 and level
    /// 3 gives 1.
    /// </summary>
    private int[] maximumLives = new int[] { 5, 3, 1 };

    private void Awake() {

        // The first instance keeps its GameObject through scene loads. Any later copy destroys its
        // own GameObject, so only one set of these values survives.
        if ( playerManager == null ) {
            DontDestroyOnLoad(gameObject);
            playerManager = this;
        } else if ( playerManager != this ) {
            Destroy(gameObject);
        }

    }

    private void Start() {
        // Both lookups run only here. Save and Load use these references without checking them, so
        // both managers must already exist when Start runs.
        zoneManager = FindObjectOfType<ZoneManager>();
        wpnDataManager = FindObjectOfType<WpnDataManager>();
    }

    /// <summary>
    /// Only sceneName is refreshed. posX and posY are saved with whatever values they hold at the
    /// time.
    /// </summary>
    private void getPlayerPositionAndScene() {
        sceneName = SceneManager.GetActiveScene().name;
    }

    public int getGameDifficulty() {
        return difficulty;
    }

    /// <summary>
    /// The level is stored even when setMaxLives ignores it. For example, level 4 sets difficulty
    /// to 4 and leaves maxLives unchanged.
    /// </summary>
    public void setGameDifficulty(int level) {
        difficulty = level;
        setMaxLives(level);
    }

    public int getGameType() {
        return gameType;
    }

    public void setGameType(int level) {
        gameType = level;

    }

    public void setMaxLives(int lv) {

        switch ( lv ) {
            case 1:
                maxLives = maximumLives[0];
                break;
            case 2:
                maxLives = maximumLives[1];
                break;
            case 3:
                maxLives = maximumLives[2];
                break;
            // Any value outside 1–3 keeps the current maxLives.
            default:
                break;
        }

    }

    //Save and Load Functions
    public void Save(int slot) {

        // A slot outside 1–3 falls through to default and keeps the previous slotDataFile, so the
        // data goes to the last slot used. With no earlier Save or Load the path is null, and
        // File.Create throws.
        switch ( slot ) {
            case 1:
                slotDataFile = Application.persistentDataPath + "/playerInfo1.dat";
                break;
            case 2:
                slotDataFile = Application.persistentDataPath + "/playerInfo2.dat";
                break;
            case 3:
                slotDataFile = Application.persistentDataPath + "/playerInfo3.dat";
                break;
            default:
                break;
        }

        getPlayerPositionAndScene();

        BinaryFormatter slotFormatter = new BinaryFormatter();

        PlayerData data = new PlayerData();

        // Copies every tracked field into a fresh PlayerData. Load copies the same set back, so a
        // new field needs a line in both methods.
        data.pdHealth = playerHealth;
        data.pdShields = playerShields;
        data.pdAmmo = playerAmmo;
        data.pdSecAmmo = playerSecAmmo;
        data.pdScore = playerScore;
        data.pdWpn1 = playerWpn1;
        data.pdWpn2 = playerWpn2;
        data.pdCredits = playerCredits;
        data.pdShells = playerShells;
        data.pdMissiles = playerMissiles;
        data.pdBombs = playerBombs;
        data.pdPower = power;
        data.pdSecurity = securityLevel;
        
        data.pdXpos = posX;
        data.pdYpos = posY;
        data.pdSceneName = sceneName;
        data.pdSaveSlot = saveSlot;
        data.pdDifficulty = difficulty;
        data.pdGameType = gameType;
        data.pdShip = playerShip;
        data.pdNodes = playerNodes;
        data.pdMaxLifes = maxLives;
        data.pdCrntLifes = crntLifes;
        data.pdstDeaths = stDeaths;
        data.pdstUpgrades = stUpgrades;
        data.pdstSaves = stSaves;
        data.pdstLaikas = stLaikas;
        // The arrays are passed by reference, not copied. Their shapes (12x3, 6x2, 3x3 and 24)
        // come from WpnDataManager.Awake, and Load writes them back into the same manager fields.
        data.pdWpnUpds = wpnDataManager.wpnUpgrades;
        data.pdMsleBombUpds = wpnDataManager.msleBmbUpgrades;
        data.pdShipUpds = wpnDataManager.shipUpgrades;
        data.pdActivePlayer = activePlayer;
        data.pdSpcUpds = wpnDataManager.spcUpgrades;
        data.pdZoneStatus = zoneManager.zoneStatus;

        // The file layout follows PlayerData's field names and types. Renaming or retyping a field
        // affects reading files written before the change.
        // File.Create replaces any file already in this slot.
        FileStream slotFile = File.Create(slotDataFile);
        // The finally block closes the stream even when Serialize throws. In that case the slot
        // file can be left incomplete on disk.
        try {
            slotFormatter.Serialize(slotFile, data);
        } finally {
            slotFile.Close();
        }

    }

    public void Load(int slot) {

        switch ( slot ) {
            case 1:
                slotDataFile = Application.persistentDataPath + "/playerInfo1.dat";
                break;
            case 2:
                slotDataFile = Application.persistentDataPath + "/playerInfo2.dat";
                break;
            case 3:
                slotDataFile = Application.persistentDataPath + "/playerInfo3.dat";
                break;
            default:
                break;
        }

        // A missing file makes Load return without changing anything. So does a null path, from an
        // unmatched slot with no earlier call, because File.Exists returns false for it.
        if ( File.Exists(slotDataFile) ) {

            BinaryFormatter slotFormatter = new BinaryFormatter();
            // With this binder, Deserialize throws SerializationException for any type name other
            // than PlayerData's.
            slotFormatter.Binder = new PlayerDataBinder();
            FileStream slotFile = File.Open(slotDataFile, FileMode.Open);
            PlayerData data;
            try {
                data = (PlayerData)slotFormatter.Deserialize(slotFile);
            } finally {
                slotFile.Close();
            }

            // Assignment starts only after a successful read, so a failed Deserialize leaves every
            // field and both managers as they were.
            playerHealth = data.pdHealth;
            playerShields = data.pdShields;
            playerAmmo = data.pdAmmo;
            playerSecAmmo = data.pdSecAmmo;
            playerScore = data.pdScore;
            playerWpn1 = data.pdWpn1;
            playerWpn2 = data.pdWpn2;
            playerCredits = data.pdCredits;
            playerShells = data.pdShells;
            playerMissiles = data.pdMissiles;
            playerBombs = data.pdBombs;
            power = data.pdPower;
            securityLevel = data.pdSecurity;

            posX = data.pdXpos;
            posY = data.pdYpos;
            sceneName = data.pdSceneName;
            saveSlot = data.pdSaveSlot;
            difficulty = data.pdDifficulty;
            gameType = data.pdGameType;
            playerShip = data.pdShip;
            playerNodes = data.pdNodes;
            maxLives = data.pdMaxLifes;
            crntLifes = data.pdCrntLifes;
            stDeaths = data.pdstDeaths;
            stUpgrades = data.pdstUpgrades;
            stSaves = data.pdstSaves;
            stLaikas = data.pdstLaikas;
            // The restored arrays replace the manager's arrays outright. Their row counts must not
            // exceed the lists that genAllData builds (12 weapons, 6 missiles and bombs, 3 ships),
            // or the upd methods index past the end of a list.
            wpnDataManager.wpnUpgrades = data.pdWpnUpds;
            wpnDataManager.msleBmbUpgrades = data.pdMsleBombUpds;
            wpnDataManager.shipUpgrades = data.pdShipUpds;
            activePlayer = data.pdActivePlayer;
            wpnDataManager.spcUpgrades = data.pdSpcUpds;
            zoneManager.zoneStatus = data.pdZoneStatus;

            // Must follow the array assignments. genAllData rebuilds the lists, then copies levels
            // from the arrays just restored, so a loaded wpnUpgrades[0,0] of 2 becomes Laser Gun's
            // dmgLv of 2.
            wpnDataManager.genAllData();

            // A playerShipSpawner must exist in the current scene. Only posX and posY reach it, as
            // a Vector2; the scene name is just restored into sceneName.
            playerShipSpawner spawner = FindObjectOfType<playerShipSpawner>();

            spawner.spawnPos = new Vector2(posX, posY);

        }

    }

    /// <summary>
    /// Logs each element row by row. A 2x3 array gives six entries, with [0,0] through [0,2] first.
    /// </summary>
    private void tempRead(int[,] array) {
        for ( int i = 0; i < array.GetLength(0); i++ ) {
            for ( int j = 0; j < array.GetLength(1); j++ ) {
                
                Debug.Log(array[i,j]);

            }
        }
    }

    /// <summary>
    /// fileName is appended with no separator, so it needs its own leading slash. For example,
    /// "/playerInfo2.dat" checks the same path that Save and Load use for slot 2.
    /// </summary>
    public bool checkSaveSlot(string fileName) {

        if ( File.Exists(Application.persistentDataPath + fileName) ) {

            return true;

        } else {

            return false;
        }

    }

    public void setNextZone(int zoneID) {

        nextZone = zoneID;

    }

    public int getNextZone() {

        return nextZone;

    }

    /// <summary>
    /// Adds a signed amount with no clamping against maxHealth or any other max field. The counter
    /// methods below work the same way, so a negative amount subtracts and can take a counter below
    /// zero.
    /// </summary>
    public void updateHealth(int amount) {
        playerHealth += amount;
    }

    public void updateShields(int amount) {
        playerShields += amount;
    }

    public void updateAmmo(int amount) {
        playerAmmo += amount;
    }

    public void updateSecAmmo(int amount) {
        playerSecAmmo += amount;
    }

    public void updateScore(int amount) {
        playerScore += amount;
    }

    public void resetScore() {
        playerScore = 0;
    }

    public void updateCredits(int amount) {
        playerCredits += amount;
    }

    public void updateShells(int amount) {
        playerShells += amount;
    }

    public void updateMissiles(int amount) {
        playerMissiles += amount;
    }

    public void updateBombs(int amount) {
        playerBombs += amount;
    }

    public void updateNodes(int amount) {
        playerNodes += amount;
    }

    public void updateLifes(int amount) {
        crntLifes += amount;
    }

    public void updateUpgrades(int amount) {
        stUpgrades += amount;
    }

    public void updateDeaths(int amount) {
        stDeaths += amount;
    }

    public void updateSaves(int amount) {
        stSaves += amount;
    }

    /// <summary>
    /// Looks up the scene's TouchControl on each call, so one must exist when this runs.
    /// </summary>
    public void stopPlayerActions() {
        TouchControl pad = FindObjectOfType<TouchControl>();

        pad.multiRelease();

    }

    public void resumePlayerActions() {

        // delayedResume waits 0.25 seconds of scaled game time, so with Time.timeScale at zero the
        // wait does not finish.
        StartCoroutine(delayedResume(0.25f));

    }

    IEnumerator delayedResume(float time) {

        yield return new WaitForSeconds(time);

    }

}

//Only lets save files resolve to PlayerData
internal sealed class PlayerDataBinder : SerializationBinder {

    /// <summary>
    /// Only the namespace-qualified type name is compared. assemblyName is ignored, so PlayerData
    /// still resolves when the assembly name stored in the file differs.
    /// </summary>
    public override System.Type BindToType(string assemblyName, string typeName) {

        if ( typeName == typeof(PlayerData).FullName ) {
            return typeof(PlayerData);
        }

        throw new SerializationException("Unexpected type in save file: " + typeName);

    }

}

/// <summary>
/// Its fields define what Save writes and Load reads. Save replaces the default wpn, missile, ship,
/// special and zone arrays with the managers' own, so these sizes apply only until then.
/// </summary>
[System.Serializable]
internal class PlayerData {

    //Player Stats
    public int pdHealth;
    public int pdShields;
    public int pdAmmo;
    public int pdSecAmmo;
    public int pdScore;
    public int pdCredits;
    public int pdShells;
    public int pdMedkits;
    public int pdMissiles;
    public int pdBombs;
    public int pdSecurity;
    public int pdSaveSlot;
    public int pdDifficulty;
    public int pdGameType;
    public int pdShip;
    public int pdNodes;
    public int pdWpn1;
    public int pdWpn2;
    public int pdActivePlayer;
    public int pdMaxLifes;
    public int pdCrntLifes;
    public int pdstDeaths;
    public int pdstUpgrades;
    public int pdstSaves;
    public int pdstLaikas;

    public string pdSceneName;

    public float pdPower;

    public float pdXpos;
    public float pdYpos;

    public bool[,] pdEntities = new bool[39, 32];
    public float[,] pdObjectPos = new float[10, 2];
    /// <summary>
    /// One row per weapon id 0–11, with columns for damage, cooldown and ammo level, in the order
    /// updWpnUpdates reads them.
    /// </summary>
    public int[,] pdWpnUpds = new int[12, 3];
    public int[,] pdMsleBombUpds = new int[6, 2];
    public int[,] pdShipUpds = new int[3, 3];
    public bool[] pdSpcUpds = new bool[24];
    public bool[,] pdZoneStatus = new bool[25, 3];

} //End of PlayerData class
