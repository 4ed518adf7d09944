/*
 * Enables the quick-load button only when a save file exists for the slot held by the
 * PlayerManager.playerManager instance. Slots 1 to 3 map to the three file names in order, and any
 * other slot value leaves the button as it was.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SaveSlotCheck : MonoBehaviour
{
    public Button quickLoadBtn;

    string[] saveDataFilesNames={"/playerInfo1.dat","/playerInfo2.dat","/playerInfo3.dat"};

    // Start is called before the first frame update
    void Start()
    {
        checkSlots();
    }

    public void checkSlots()
    {
        switch(PlayerManager.playerManager.saveSlot)
        {
            case 1:
                quickLoadBtn.interactable=checkSaveSlot(saveDataFilesNames[0]);
            break;

            case 2:
                quickLoadBtn.interactable=checkSaveSlot(saveDataFilesNames[1]);
            break;

            case 3:
                quickLoadBtn.interactable=checkSaveSlot(saveDataFilesNames[2]);
            break;

            default:
            break;
        }
    }

    public bool checkSaveSlot(string fileName)
    {
        // Each name already starts with a slash, so plain concatenation with persistentDataPath
        // gives the full file path.
        if (File.Exists(Application.persistentDataPath+ fileName))
        {
            return true;
        }
        return false;
    }
}
