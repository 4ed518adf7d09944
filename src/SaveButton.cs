using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The save confirmation dialog. It uses the same spawn and self-destroy pattern as QuitButton.
/// </summary>
public class SaveButton : MonoBehaviour
{
    //References to game objects
    public GameObject saveDialog;           //Reference to the save dialog
    public Text text;                       //Reference to the save dialog text

    //Audio variables
    public int saveSnd;                     //Save sound index

    //References to other scripts
    private Canvas canvas;                  //Reference to the canvas
    private MusicManager musicManager;      //Reference to the Music Manager
    private PlayerManager playerManager;    //Reference to the Player Manager
    private GameObject screenShield;        //Reference to the screen shield

    // Use this for initialization
    void Start()
    {
        canvas = FindObjectOfType<Canvas>();
        musicManager = FindObjectOfType<MusicManager>();
        playerManager = FindObjectOfType<PlayerManager>();
        screenShield = canvas.transform.Find("ScreenShield").gameObject;
        // The prompt shows the slot that is active when the dialog starts. SaveGame writes to
        // whatever saveSlot holds at the moment of confirming.
        text.text = "Now saving to slot " + playerManager.saveSlot + ". Previous data will be overwritten. Continue?";
    }

    /// Saves the game
    public void SaveGame() 
    {
        // The save counter is bumped before Save, so the stored statistics include this save.
        playerManager.updateSaves(1);
        playerManager.Save(playerManager.saveSlot);
        musicManager.playSE("SFX", saveSnd);
        CancelSave();
    }

    /// Cancels the save
    public void CancelSave()
    {
        //Disable the screen shield
        screenShield.gameObject.SetActive(false);
        //Close the save dialog
        Destroy(this.gameObject);
    }
    //Spawns the save dialog
    public void spawnDialog()
    {
        //Enable the screen shield
        screenShield.gameObject.SetActive(true);
        //Instantiate the save dialog
        GameObject dialog = Instantiate(saveDialog, new Vector2(0, 0), Quaternion.identity);
        // Passing false keeps the prefab's local layout under the canvas.
        dialog.transform.SetParent(canvas.transform, false);
    }
}
