using UnityEngine;

/// <summary>
/// The quit dialog's buttons. spawnDialog runs on the opener, and QuitGame/CancelQuit run on the
/// spawned dialog, which destroys itself.
/// </summary>
public class QuitButton : MonoBehaviour
{
    //References to GameObjects
    public GameObject quitDialog;           //Reference to the quit dialog

    //References to other scripts
    private Canvas canvas;                  //Reference to the canvas
    private LevelManager levelManager;      //Reference to the Level Manager
    private GameObject screenShield;        //Reference to the screen shield

    // Use this for initialization
    void Start ()
    {
        canvas = FindObjectOfType<Canvas>();
        levelManager = FindObjectOfType<LevelManager>();
        // This needs a child named "ScreenShield" under the first Canvas that FindObjectOfType
        // finds.
        screenShield = canvas.transform.Find("ScreenShield").gameObject;
    }
	
    /// Quits the game
    public void QuitGame()
    {
        //Move to the Title level
        levelManager.LoadLevel("01_Title");
        //Destroy the dialog
        CancelQuit();
    }

    /// Cancels the quit
    public void CancelQuit()
    {
        //Disable the screen shield
        screenShield.gameObject.SetActive(false);
        //Close the quit dialog
        Destroy(this.gameObject);
    }

    //Spawns the quit dialog
    public void spawnDialog()
    {
        //Enable the screen shield
        screenShield.gameObject.SetActive(true);
        //Instantiate the quit dialog
        GameObject dialog = Instantiate(quitDialog, new Vector2(0, 0), Quaternion.identity);
        // Passing false keeps the prefab's local layout, so it isn't shifted by the world position
        // given to Instantiate.
        dialog.transform.SetParent(canvas.transform, false);
    }

}
