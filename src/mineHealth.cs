/*
 * A mine that explodes when it has been shot enough times or has sunk near the bottom. The
 * explosion hides the sprite, turns on the blast graphic and damage objects, and destroys the mine
 * after lifeAfterDeath.
 */
using UnityEngine;

public class mineHealth : MonoBehaviour
{
    public int hp;
    public GameObject blastGraphic;
    public GameObject blastDmg;
    public Color invisColor;
    public float lifeAfterDeath;

    private float minY;
    private float padding;
    private bool exploded;


    // Use this for initialization
    void Start()
    {
        padding = GetComponent<Renderer>().bounds.size.x / 2;

        // The trigger height is a full sprite width above the bottom limit.
        minY = globalVars.Instance.minY + (padding * 2);
        exploded = false;
    }

	void Update()
	{
		if (hp <= 0 || (transform.position.y <= minY))
		{
            // The exploded flag makes the explosion run once, even though Update keeps meeting the
            // condition.
            if (!exploded)
			{
				GetComponent<SpriteRenderer>().color = invisColor;
				blastGraphic.SetActive(true);
                this.blastDmg.SetActive(true);
                exploded = true;
				Invoke("killMe", lifeAfterDeath);
			}
		}
	}

	void killMe()
	{
		Destroy(gameObject);
	}

	void OnTriggerEnter2D(Collider2D collision)
	{
		if(collision.gameObject.GetComponent<playerProjectile>())
		{
			// Each player projectile takes one hp, whatever its damage.
			hp--;
		}
	}

}
