/*
 * Drives one zone button on the map: its look and clickability come from the four status flags
 * ZoneManager keeps for zoneID, and clicking records the zone in PlayerManager and loads the next
 * scene after delay seconds. Colours are set in code during Awake, replacing any inspector values.
 */
using UnityEngine;
using UnityEngine.UI;

public class zoneSelection : MonoBehaviour {
    public int zoneID;
    public float delay;

    public Color closed;
    public Color stageN;
    public Color stageH;
    public Color stageP;
    public Color bossN;
    public Color bossH;
    public Color bossP;
    public Color clear;

    private ColorBlock buttonColor;
    private PlayerManager playerManager;
    private LevelManager levelManager;
    private ZoneManager zoneManager;
    private string nextScene;

    private void Awake()
    {
        setColors();
    }

    // Use this for initialization
    void Start () {
        playerManager = FindObjectOfType<PlayerManager>();
        levelManager = FindObjectOfType<LevelManager>();
        zoneManager = FindObjectOfType<ZoneManager>();

        // Delayed so statuses written in other components' Start, such as connectorState opening
        // neighbouring zones, are in place before the button reads them.
        Invoke("setStatus", 0.2f);  //Wait to right calculations first
    }

    public void setColors(){
        closed = new Color(1, 1, 0, 1);
        stageN = new Color(0, 1, 1, 1);
        stageH = new Color(0, 0.5f, 1, 1);
        stageP = new Color(0, 0, 1, 1);
        bossN = new Color(1, 0, 0, 1);
        bossH = new Color(0.5f, 0, 0, 1);
        bossP = new Color(1, 0.5f, 0, 1);
        clear = new Color(0, 1, 0, 1);
    }

    public void setStatus(){
        // ColorBlock is a struct, so this copy must be assigned back to Button.colors for any
        // change to show.
        buttonColor = GetComponent<Button>().colors;
        // The flags are tested in order 0 to 3 and the first true one wins. The closed and open
        // states write their colours back to the Button; only the open state sets nextScene.
        if(zoneManager.zoneStatus[zoneID,0]){
            buttonColor.normalColor = closed;
            buttonColor.highlightedColor = closed;
            buttonColor.pressedColor = closed;
            GetComponent<Button>().colors = buttonColor;
            GetComponent<Button>().enabled = false;
        }else if(zoneManager.zoneStatus[zoneID,1]){
            buttonColor.normalColor = stageN;
            buttonColor.highlightedColor = stageH;
            buttonColor.pressedColor = stageP;
            GetComponent<Button>().colors = buttonColor;
            nextScene = "Game";
        }else if(zoneManager.zoneStatus[zoneID,2]){
            // Flag 2 leaves the colours as they are and only makes the button non-interactable.
            GetComponent<Button>().interactable = false;
        }else if(zoneManager.zoneStatus[zoneID,3]){
            // A cleared zone tints the Image directly rather than the ColorBlock.
            GetComponent<Image>().color = clear;
            GetComponent<Button>().enabled = false;
        }
    }

    public void setZoneID(){
        playerManager.setNextZone(zoneID);
        Invoke("loadNextScene", delay);
    }

    /// <summary>
    /// Loads the name setStatus stored; for an open zone that is the Game scene.
    /// </summary>
    private void loadNextScene(){
        levelManager.LoadLevel(nextScene);
    }

}
