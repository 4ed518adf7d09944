/*
 * Shows mainBtn once PlayerManager.nextZone reaches 20 and opBtn before that; neither button is
 * deactivated here.
 */
using UnityEngine;
using UnityEngine.UI;

public class btnEnabler : MonoBehaviour
{
    public GameObject opBtn;
    public GameObject mainBtn;

    PlayerManager playerManager;

    // Start is called before the first frame update
    void Start()
    {
        playerManager = FindObjectOfType<PlayerManager>();
        setText();
    }

    void setText()
    {
        if(playerManager.nextZone >= 20)
        {
            mainBtn.SetActive(true);
        }
        else
        {
            opBtn.SetActive(true);
        }
    }
}
