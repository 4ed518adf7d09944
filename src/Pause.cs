/*
 * Toggles a pause that freezes game time, stops player input through PlayerManager and
 * controlAnimation, shows a pause text object and plays a sound. Pausing and unpausing are allowed
 * only while a playerHealth component exists and is enabled. The exits to the title scene or out
 * of the game first undo the freeze, then load or quit after a short delay.
 */
using UnityEngine;

public class Pause : MonoBehaviour {
    public bool gamePaused = false;
    public GameObject text;

    public int pauseSnd;                    //SFX ID used for the pause sound;

    /// <summary>
    /// Saved in Start so unpausing can restore the physics step after it has been set to zero.
    /// </summary>
    private float initialFixedDeltaTime;    // Original value

    private PlayerManager playerManager;
    private MusicManager musicManager;
    private LevelManager levelManager;

    private controlAnimation ctrlAnim;      // Allel Control This
    private playerHealth playerShip;

    // Use this for initialization
    void Start () {
        gamePaused = false;
        initialFixedDeltaTime = Time.fixedDeltaTime;

        playerManager = FindObjectOfType<PlayerManager>();
        musicManager = FindObjectOfType<MusicManager>();
        levelManager = FindObjectOfType<LevelManager>();
        ctrlAnim = FindObjectOfType<controlAnimation>();
    }

    private bool isPausable(){
        // Looked up again on each call rather than cached, so the check follows whichever ship
        // exists at that moment.
        playerShip = FindObjectOfType<playerHealth>();

        if (playerShip != null)
        {
            if (playerShip.enabled)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    public void pauseUnpause()
    {
        if (isPausable())
        {

            // Fetched again here, replacing the reference from Start before the ship controls are
            // toggled.
            ctrlAnim = FindObjectOfType<controlAnimation>();
            if (!gamePaused)
            {
                gamePaused = true;
                text.SetActive(true);

                musicManager.playSE("SFX", pauseSnd);

                playerManager.stopPlayerActions();
                ctrlAnim.disableShipCtrls();

                Time.timeScale = 0;                 // Stop all forms of physics!
                Time.fixedDeltaTime = 0;            // This should freze all panta sprites O.o

            }
            else
            {
                gamePaused = false;
                text.SetActive(false);

                musicManager.playSE("SFX", pauseSnd);

                playerManager.resumePlayerActions();
                ctrlAnim.enableShipCtrls();

                Time.timeScale = 1;                 // Start again all forms of physics!!
                Time.fixedDeltaTime = initialFixedDeltaTime; // This refreshes all panta sprites O.0
            }
        }
    }

    public void unFrezeMenu(){
        playerManager.resumePlayerActions();
        ctrlAnim.enableShipCtrls();

        Time.timeScale = 1;                 // Start again all forms of physics!!
        Time.fixedDeltaTime = initialFixedDeltaTime; // This refreshes all panta sprites O.0

        text.SetActive(false);
    }

    public void goToTitle()
    {
        musicManager.changeMusic = true;
        // Invoke runs on scaled time and the next line sets timeScale back to 1, so the 0.1 s
        // delay can elapse even when this is called while paused.
        Invoke("goToTitleNow", 0.1f);
        unFrezeMenu();
    }

    public void goToTitleNow(){
        levelManager.LoadLevel("01_Title");
    }

    public void quitGame(){
        Invoke("quitGameNow", 0.1f);
        unFrezeMenu();
    }

    public void quitGameNow(){
        levelManager.QuitGame();
    }

}
