/*
 * Tracks whether the player stayed untouched through a level and, on request, spawns the space dog
 * and counts it on PlayerManager. untouched starts true in Start and only turns false through
 * losePerfectGame.
 */
using UnityEngine;

public class checkLaika : MonoBehaviour
{
    public bool untouched;
    public GameObject spaceDogGO;

    GameObject newLaika;

    float maxX;
    float minX;
    float maxY;
    float minY;

    PlayerManager playerManager;

    // Start is called before the first frame update
    void Start()
    {
        untouched=true;
        playerManager = FindObjectOfType<PlayerManager>();
    }

    public void losePerfectGame()
    {
        if(untouched)
        {
            untouched=false;
        }
    }

    public void spawnDog()
    {
        minX = globalVars.Instance.minX + ((globalVars.Instance.maxX - globalVars.Instance.minX) * 0.2f);
		maxX = globalVars.Instance.maxX - ((globalVars.Instance.maxX - globalVars.Instance.minX) * 0.2f);
		minY = globalVars.Instance.minY + ((globalVars.Instance.maxY - globalVars.Instance.minY) * 0.2f);
		maxY = globalVars.Instance.maxY - ((globalVars.Instance.maxY - globalVars.Instance.minY) * 0.2f);
        
        newLaika=Instantiate(spaceDogGO,new Vector2(10, 7),Quaternion.identity);
        // removeAnimator reads newLaika when it runs, so a second spawn within 1.5 seconds would
        // make both pending calls act on the newer dog.
        Invoke("removeAnimator",1.5f);

        playerManager.stLaikas++;
    }

    void removeAnimator()
    {
        if(newLaika.GetComponentInChildren<Animator>())
        {newLaika.GetComponentInChildren<Animator>().enabled=false;}
    }

}
