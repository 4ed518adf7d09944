/*
 * Plays the departure sequence after a ship is chosen. startCleanup destroys the first two objects
 * and starts this object spinning; after rotateDuration every Image and Text under the third
 * object turns transparent, a moving ship with the chosen sprite is placed just below the play
 * area on the canvas, and the next scene loads timeForNextScene seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class selfRotation : MonoBehaviour
{
    public float rotDegressPerSec;
    public float rotateDuration;
    public float timeForNextScene;
    public string nextLvName;

    public GameObject movingShip;
    public Sprite[] shipImg;

    public GameObject[] objects = new GameObject[3];

    Color color= new Color(255,255,255);

    PlayerManager playerManager;
    LevelManager levelManager;
    Canvas canvas;

    bool active;

    Image[] imgs;
    Text[] txts;

    // Start is called before the first frame update
    void Start()
    {
        //set transparency
        color.a=0;
        // Children of objects[2] are gathered once here, so elements added under it later are not
        // faded.
        imgs = objects[2].GetComponentsInChildren<Image>();
        txts = objects[2].GetComponentsInChildren<Text>();

        playerManager = FindObjectOfType<PlayerManager>();
        levelManager = FindObjectOfType<LevelManager>();
        canvas = FindObjectOfType<Canvas>();
    }


    public void startCleanup()
    {
        Destroy(objects[0]);
        Destroy(objects[1]);

        active=true;
        Invoke("fadeElements",rotateDuration);
    }
    public void fadeElements()
    {
        //change elements transparency
        foreach(Image img in imgs)
        {
            img.color=color;
        }

        foreach( Text txt in txts)
        {
            txt.color=color;
        }

        // deployShip indexes shipImg with activePlayer-1, so activePlayer must already be 1 to 3,
        // as setPlayerID sets before calling startCleanup.
        deployShip();
    }

    void deployShip()
    {
        //creating ship at start position
        GameObject newShip = Instantiate(movingShip,new Vector2((globalVars.Instance.minX+globalVars.Instance.maxX)/2,globalVars.Instance.minY-1),Quaternion.identity);
        //replacing image with ship image
        newShip.GetComponent<Image>().sprite =this.shipImg[playerManager.activePlayer-1];
        //set parent to hold ui object
        newShip.transform.SetParent (canvas.transform, false);
        //replace ship position inside canvas
        newShip.transform.position=new Vector2((globalVars.Instance.minX+globalVars.Instance.maxX)/2,globalVars.Instance.minY-1);

        Invoke("loadNextLevel",timeForNextScene);
    }

    void FixedUpdate()
    {
        // Spinning starts only once startCleanup sets active and never stops; scaling by deltaTime
        // makes rotDegressPerSec degrees per second around the vertical axis.
        if(active)
        {
            //rotate the fake ship
            gameObject.transform.Rotate(Vector3.up * rotDegressPerSec * Time.deltaTime);
        }
        
    }

    void loadNextLevel()
    {
        levelManager.LoadLevel(nextLvName);
    }
}
