/*
 * Scene-changing and menu actions for UI buttons and gameplay scripts. Awake can spawn the first
 * player ship, and Start schedules an automatic move to the next build index and turns the fade
 * panel on. Loads take one of three routes. Some go straight to SceneManager. Some first read
 * saved data through PlayerManager. ClearAndLoad destroys enemy groups and shots, waits two
 * seconds, clears popups, zeroes the score and then loads the scene name it stored.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour {

    public float loadAfterSeconds;
    public GameObject fadePanel;

    public bool spawnWithSpawner;
    public bool spawnPlayerShip;

    playerShipSpawner playerShipSpawner;
    private string sceneToLoad;
    
    void Awake()
    {
        if(spawnPlayerShip)
        {
            // Needs a playerShipSpawner in the scene whenever spawnPlayerShip is set, because the
            // next line calls into the result directly.
            this.playerShipSpawner = FindObjectOfType<playerShipSpawner>();
            this.playerShipSpawner.spawnFirstPlayer();
        }    
    }

    void Start()
    {
        // Only a positive delay schedules the automatic load. Invoke finds LoadNextLevel by its
        // string name, so renaming that method stops the timer.
        if (loadAfterSeconds > 0)
            Invoke("LoadNextLevel", loadAfterSeconds);

        setFadePanel(true);
        
    }

    void setFadePanel(bool state)
    {
        // The panel is found by name on each call. GameObject.Find needs the parent named
        // fadePanelParent to be active, while Transform.Find can also return an inactive child,
        // which is what lets SetActive(true) switch it back on.
        fadePanel = GameObject.Find("fadePanelParent").transform.Find("FadePanel").gameObject;
        fadePanel.SetActive(state);
    }

    public void setSaveSlot(int slot)
    {
        PlayerManager.playerManager.saveSlot = slot;
    }

    public void setGameDifficulty(int diff)
    {
        PlayerManager.playerManager.setGameDifficulty(diff);
    }

    public void LoadLevel(string name)
    {
        // avoid overlapping popups while changing scene
        ScorePopUp[] popupList = FindObjectsOfType<ScorePopUp>();
        foreach (ScorePopUp popup in popupList)
        {
            Destroy(popup);
        }
        SceneManager.LoadScene(name);
    }

    public void QuitGame()
    {
        Application.Quit();
    }
    public void LoadNextLevel()
    {
        // Depends on build order. From build index 3 this loads index 4, so scenes must be listed
        // in sequence in the build settings.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);

    }

    public void LoadGame(int slot)
    {
        // Load fills in PlayerManager.sceneName from the slot, so it must run before LoadLevel
        // reads that name.
        PlayerManager.playerManager.Load(slot);
        LoadLevel(PlayerManager.playerManager.sceneName);
    }

    public void LoadFromCurrentSlot()
    {
        PlayerManager.playerManager.Load(PlayerManager.playerManager.saveSlot);
        LoadLevel(PlayerManager.playerManager.sceneName);
    }

    public void specificLoad(string scene, float time)
    {
        StartCoroutine(waitNSeconds(time, scene));
    }

    /// <summary>
    /// The coroutine runs on this object, so the load happens only if this object still exists when
    /// the wait ends.
    /// </summary>
    IEnumerator waitNSeconds(float seconds, string scene) {
        yield return new WaitForSeconds(seconds);
        SceneManager.LoadScene(scene);
    }

    public void ClearAndLoad(string nextScene)
    {
        // destroy current projectiles
        enemyProjectile[] shots = FindObjectsOfType<enemyProjectile>();

        // destroy current spawners and their units 
        EnemySpawner[] spawners;
        Enemy[] units = FindObjectsOfType<Enemy>();
        spawners = FindObjectsOfType<EnemySpawner>();

        foreach (EnemySpawner spawner in spawners)
        {
            // The parent of each spawner, enemy and shot is destroyed, removing the whole group at
            // once. Objects that have no parent are left in place.
            if (spawner.transform.parent != null)
            {
                Destroy(spawner.transform.parent.gameObject);
            }
        }

        foreach (Enemy shooter in units)
        {
            if (shooter.transform.parent != null)
            {
                Destroy(shooter.transform.parent.gameObject);
            }
        }

        foreach (enemyProjectile shot in shots)
        {
            if (shot.transform.parent != null)
            {
                Destroy(shot.transform.parent.gameObject);
            }
        }

        sceneToLoad = nextScene;
        // The name is kept in sceneToLoad because Invoke cannot pass arguments. SpecialLoad reads
        // it after 2 seconds.
        Invoke("SpecialLoad", 2.0f);

    }

    public void SpecialLoad()
    {
        // avoid overlapping popups while changing scene
        ScorePopUp[] popupList = FindObjectsOfType<ScorePopUp>();
        foreach (ScorePopUp popup in popupList)
        {
            Destroy(popup);
        }

        // Unlike LoadLevel, this route zeroes the score before loading, so the next scene starts
        // from a fresh score.
        PlayerManager.playerManager.playerScore = 0;
        SceneManager.LoadScene(sceneToLoad);
    }
}
