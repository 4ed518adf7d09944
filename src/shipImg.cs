/*
 * Shows the selected ship's sprite on the given Image: activePlayer 1, 2 and 3 pick ship1, ship2
 * and ship3, and any other value keeps the current sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class shipImg : MonoBehaviour
{
    public Image img;
    public Sprite ship1;
    public Sprite ship2;
    public Sprite ship3;

    PlayerManager playerManager;

    // Start is called before the first frame update
    void Start()
    {
        playerManager = FindObjectOfType<PlayerManager>();
        setImg();
    }

    void setImg()
    {
        switch(playerManager.activePlayer)
        {
            case(1):
                img.sprite=ship1;
            break;

            case(2):
                img.sprite=ship2;
            break;

            case(3):
                img.sprite=ship3;
            break;

            default:
            break;
        }
    }
}
