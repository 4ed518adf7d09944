/*
 * Lets the player cycle through three ship models and confirm one. indexUp and indexDown wrap
 * index within 0 to 2, Update shows only the model at index every frame, and setPlayerID stores
 * the 1-based choice with its two weapon ids, starts the child selfRotation sequence and locks all
 * buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class selFrConfig : MonoBehaviour
{
    public GameObject[] models= new GameObject[3];
    public Button[] buttons=new Button[3];

    PlayerManager playerManager;

    int index;

    // Start is called before the first frame update
    void Start()
    {
        playerManager=FindObjectOfType<PlayerManager>();
        index=0;
    }

    public void indexUp()
    {
        int savedIndex=0;
        savedIndex=index;
        savedIndex++;
        // Stepping up from 2 wraps to 0; from 0 or 1 it simply increments.
        if(savedIndex>2)
        {index=0;}
        else
        {index++;}
    }
    public void indexDown()
    {
        int savedIndex=0;
        savedIndex=index;
        savedIndex--;
        // Stepping down from 0 wraps to 2; otherwise it decrements.
        if(savedIndex<0)
        {index=2;}
        else
        {index--;}
    }

    // Update is called once per frame
    void Update()
    {
        switch(index)
        {
            case 0:
                models[0].SetActive(true);
                models[1].SetActive(false);
                models[2].SetActive(false);
            break;

            case 1:
                models[0].SetActive(false);
                models[1].SetActive(true);
                models[2].SetActive(false);
            break;

            case 2:
                models[0].SetActive(false);
                models[1].SetActive(false);
                models[2].SetActive(true);
            break;

            default:
            break;
        }
    }

    public void setPlayerID()
    {
        // index 0 to 2 becomes activePlayer 1 to 3, the 1-based value the spawners and image
        // pickers read.
        playerManager.activePlayer=index+1;

        GetComponentInChildren<selfRotation>().startCleanup();

        switch(playerManager.activePlayer)
        {
            case 1:
                playerManager.playerWpn1=0;
                playerManager.playerWpn2=1;
            break;

            case 2:
                playerManager.playerWpn1=4;
                playerManager.playerWpn2=5;
            break;

            case 3:
                playerManager.playerWpn1=8;
                playerManager.playerWpn2=9;
            break;

            default:
            break;
        }

        foreach(Button btn in buttons)
        {
            // Every button in the array stops responding once a ship is confirmed, so the choice
            // cannot be repeated or changed.
            btn.interactable=false;
        }
    }

}
