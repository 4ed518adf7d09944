using UnityEngine;

/// <summary>
/// Turns on the object group for the stored difficulty: 1 easy, 2 normal, 3 hard.
/// </summary>
public class diffEnabler : MonoBehaviour {

    public GameObject easyObjs;         //Easy difficulty components
    public GameObject normalObjs;       //Normal difficulty components
    public GameObject hardObjs;          //Hard difficulty components

    //Reference to other scripts
    private PlayerManager playerManager;    //Player manager reference

	// Use this for initialization
	void Start ()
    {
        //Get reference to the player manager
        playerManager = FindObjectOfType<PlayerManager>();
        enableCmptes();
    }

    //Enables specific components depending on the difficulty
    private void enableCmptes()
    {
        // Any other value activates nothing. Groups are only ever enabled here, never disabled.
        switch (playerManager.difficulty)
        {
            case 1:
                easyObjs.SetActive(true);
                break;
            case 2:
                normalObjs.SetActive(true);
                break;
            case 3:
                hardObjs.SetActive(true);
                break;
            default:
                break;
        }
    }
}
