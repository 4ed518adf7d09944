/*
 * Replaces the default star field when switchStars is called. starsNormal is always hidden, while
 * starsR, starsG or starsB is shown for activePlayer 1, 2 or 3, so any other value leaves no star
 * field active.
 */
using UnityEngine;

public class starsManager : MonoBehaviour
{
    public GameObject starsNormal;
    public GameObject starsR;
    public GameObject starsG;
    public GameObject starsB;

    PlayerManager playerManager;
    // Start is called before the first frame update
    void Start()
    {
        playerManager=FindObjectOfType<PlayerManager>();
    }
       

    public void switchStars()
    {
        starsNormal.SetActive(false);

        switch(playerManager.activePlayer)
        {
            case 1:
                starsR.SetActive(true);
            break;

            case 2:
                starsG.SetActive(true);
            break;

            case 3:
                starsB.SetActive(true);
            break;

            default:
            break;
        }
    }
}
