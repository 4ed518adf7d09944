using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main menu controller. Exactly one of the five menu panels is active at a time, and each set*Menu
/// method switches to one of them.
/// </summary>
public class MainMenu : MonoBehaviour
{
    public GameObject mainMenu;         //Reference to the main menu
    public GameObject startMenu;        //Reference to the start menu
    public GameObject loadMenu;         //Reference to the load menu
    public GameObject difficultyMenu;   //Reference to the difficulty menu
    public GameObject gametypeMenu;     //Reference to the gametype menu
    public Button continueBtn;          //Reference to the continue button
    public Button[] slotBtns;           //References to the save buttons
    
    //References to other scripts
    private PlayerManager playerManager;    //Reference to the Player Manager
    //Save data files
    private string[] saveDataFilesNames = new string[3] { "/playerInfo1.dat", "/playerInfo2.dat", "/playerInfo3.dat" };

    // Use this for initialization
    void Start ()
    {
        // The panel and continue-button state are set here, before the playerManager field is
        // assigned. setMainMenu reads the static PlayerManager.playerManager instead of the field,
        // so this order works.
        setMainMenu();  //Set the main menu
        //Find references to scripts
        playerManager = FindObjectOfType<PlayerManager>();
	}

    //Sets the main menu
    public void setMainMenu()
    {
        //Enable/disable menus
        mainMenu.SetActive(true);
        startMenu.SetActive(false);
        loadMenu.SetActive(false);
        difficultyMenu.SetActive(false);
        gametypeMenu.SetActive(false);

        //Check save slots
        foreach (string playerInfo in saveDataFilesNames)
        {
            // The continue button ends up enabled if any of the three slots holds a save. The loop
            // stops at the first filled slot, so a later empty slot can't turn the button off
            // again.
            continueBtn.interactable = PlayerManager.playerManager.checkSaveSlot(playerInfo);

            if (continueBtn.interactable)
            {
                break;
            }
        }
    }

    //Sets the start menu
    public void setStartMenu()
    {
        mainMenu.SetActive(false);
        startMenu.SetActive(true);
        loadMenu.SetActive(false);
        difficultyMenu.SetActive(false);
        gametypeMenu.SetActive(false);
    }

    //Sets the load menu
    public void setLoadMenu()
    {
        mainMenu.SetActive(false);
        startMenu.SetActive(false);
        loadMenu.SetActive(true);
        difficultyMenu.SetActive(false);
        gametypeMenu.SetActive(false);

        //Check save slots
        int it = 0;
        // This loop assumes slotBtns has at least as many entries as saveDataFilesNames (three).
        // Fewer entries throw an index error, and extra buttons are left as they were.
        foreach (string playerInfo in saveDataFilesNames)
        {
            slotBtns[it].interactable = PlayerManager.playerManager.checkSaveSlot(playerInfo);
            it++;
        }
    }

    //Sets the difficulty menu
    public void setDifficultyMenu()
    {
        mainMenu.SetActive(false);
        startMenu.SetActive(false);
        loadMenu.SetActive(false);
        difficultyMenu.SetActive(true);
        gametypeMenu.SetActive(false);
    }

    /// <summary>
    /// The value goes straight to PlayerPrefsManager with no range check here.
    /// </summary>
    public void setDifficulty(int difficulty)
    {
        PlayerPrefsManager.SetGameDifficulty(difficulty);
    }

    //Sets the game type menu
    public void setGameTypeMenu()
    {
        mainMenu.SetActive(false);
        startMenu.SetActive(false);
        loadMenu.SetActive(false);
        difficultyMenu.SetActive(false);
        gametypeMenu.SetActive(true);
    }

    //Sets the game type
    public void setGameMode(int gameType)
    {
        playerManager.setGameType(gameType);
    }

}
