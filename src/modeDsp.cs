using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows mode1str when gameType is 1, and mode2str for any other value.
/// </summary>
public class modeDsp : MonoBehaviour {

    public Text txt;        //The text component

    public	string mode1str;    //String for mode 1
    public	string mode2str;    //String for mode 2

    private PlayerManager playerManager;    //Reference to the player manager

	// Use this for initialization
	void Start () {
        playerManager = FindObjectOfType<PlayerManager>();
        setText();
	}

    //Sets the mode text
    private void setText()
    {
        if(playerManager.gameType == 1)
        {
            txt.text = mode1str;
        }
        else
        {
            txt.text = mode2str;
        }
    }
}
