using UnityEngine;

public class planetHolder : MonoBehaviour
{
    public GameObject planet;
    public Sprite[] planetImgs;
    public bool generatePlanet;

    PlayerManager playerManager;
    // Start is called before the first frame update
    void Start()
    {
        playerManager=FindObjectOfType<PlayerManager>();

        if(generatePlanet)
        {
            spawnPlanet();
        }
    }

    void spawnPlanet()
    {
        // Uses nextZone as the sprite index; an unset slot skips spawning, but a zone past the
        // array length throws.
        if(planetImgs[playerManager.nextZone])
        {
            //creating planet at target position
            GameObject rock = Instantiate(planet,transform.position,Quaternion.identity);
            //replacing image with level image
            rock.GetComponentInChildren<SpriteRenderer>().sprite =planetImgs[playerManager.nextZone];
        }
    }
}
