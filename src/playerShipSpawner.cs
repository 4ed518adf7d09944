/*
 * Spawns and removes the player's ship and survives scene loads. Both spawn methods create the
 * prefab for the active player centred horizontally, then raise it by half its rendered height so
 * its bottom sits on the lower edge. killPlayer destroys every PlayerShip, then respawns after two
 * seconds while lives remain or loads the Lose scene after four.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class playerShipSpawner : MonoBehaviour
{
    public GameObject[] playerShip;
    public float padding;
    public Vector2 spawnPos;

    PlayerShip[] pShipArray;
    PlayerManager playerManager;
    LevelManager levelManager;
    GameObject newPlayer;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
    // Start is called before the first frame update
    void Start()
    {
        levelManager=FindObjectOfType<LevelManager>();
    }

    public void spawnFirstPlayer()
    {
        playerManager=FindObjectOfType<PlayerManager>();

        // activePlayer is 1-based, so players 1 to 3 map to prefabs 0 to 2.
        newPlayer= Instantiate(playerShip[playerManager.activePlayer-1], new Vector3((globalVars.Instance.minX+ globalVars.Instance.maxX)/2,globalVars.Instance.minY,transform.position.z), Quaternion.identity);
        // Only the first spawn sets firstSpawn on the four weapon components; spawnPlayer leaves
        // them at the prefab's value.
        newPlayer.GetComponent<Fire1>().firstSpawn=true;
        newPlayer.GetComponent<Fire2>().firstSpawn=true;
        newPlayer.GetComponent<FireMissile>().firstSpawn=true;
        newPlayer.GetComponent<FireBomb>().firstSpawn=true;

        //padding
        padding = newPlayer.GetComponent<Renderer>().bounds.size.y / 2;
        //spawning first player over padding
        newPlayer.transform.position=new Vector2(newPlayer.transform.position.x,globalVars.Instance.minY+padding);
    }

    public void spawnPlayer()
    {
        playerManager=FindObjectOfType<PlayerManager>();

        newPlayer= Instantiate(playerShip[playerManager.activePlayer-1], new Vector3((globalVars.Instance.minX+ globalVars.Instance.maxX)/2,globalVars.Instance.minY,transform.position.z), Quaternion.identity);

        //padding
        padding = newPlayer.GetComponent<Renderer>().bounds.size.y / 2;
        //spawning player over padding
        newPlayer.transform.position=new Vector2(newPlayer.transform.position.x,globalVars.Instance.minY+padding);
    }

    public void killPlayer()
    {
        // Relies on the PlayerManager stored by an earlier spawn call, so a spawn method must run
        // before the first death.
        playerManager.stDeaths++;
        
        pShipArray = FindObjectsOfType<PlayerShip>();

        foreach (PlayerShip pShip in pShipArray)
        {
            Destroy(pShip.gameObject); 
        }
        
        if(playerManager.crntLifes>0)
        {
            Invoke("spawnPlayer",2);
        }
        else
        {
            Invoke("loadGameOver", 2f*2);
        }
        
    }

    void loadGameOver()
    {
        levelManager.LoadLevel("Lose");
    }

}
