/*
 * Button handlers that go through Pause.pauseUnpause and then load the title scene or quit at
 * once, without the delay Pause's own exits use.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {
    private Pause pause;
    private LevelManager levelManager;

	// Use this for initialization
	void Start () {
        pause = FindObjectOfType<Pause>();
        levelManager = FindObjectOfType<LevelManager>();
	}
	
    public void goToTitle()
    {
        pause.pauseUnpause();
        levelManager.LoadLevel("01_Title");
    }

    public void exitGame(){
        pause.pauseUnpause();
        levelManager.QuitGame();
    }

}
