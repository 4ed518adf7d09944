using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mirrors credits and power nodes into their labels on every physics step, so purchases show up
/// without an explicit refresh.
/// </summary>
public class currency : MonoBehaviour {

    public	GameObject	credits;		//Reference to the credits text
    public	GameObject	nodes;			//Reference to the nodes text

    private	PlayerManager		playerManager;			//Reference to the Player Manager
	
	// Use this for initialization
	void Start ()
    {
        playerManager = FindObjectOfType<PlayerManager>();
	}

    /// <summary>
    /// This can run before Start has assigned playerManager only if FixedUpdate comes first. Unity
    /// calls Start before the first FixedUpdate, so the field is set by then.
    /// </summary>
    void FixedUpdate()
    {
        updateCredits();
        updateNodes();
    }

    //Update the player credits label
    private void updateCredits()
    {
        credits.GetComponent<Text>().text = playerManager.playerCredits.ToString();
    }

    //Update the player nodes label
    private void updateNodes()
    {
        nodes.GetComponent<Text>().text = playerManager.playerNodes.ToString();
    }
}
