using UnityEngine;

public class crashDmg : MonoBehaviour {

    public int dmgDealt;
    public float dmgtaken;
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<PlayerShip>() && collision.gameObject.GetComponent<playerHealth>()) {
            // The player only takes crash damage when it has both PlayerShip and playerHealth.
            collision.gameObject.GetComponent<playerHealth>().takeCrashDmg(this.dmgDealt);
            // for some of the zone 3 asteroids it deals no damage
            // so isn't a grave offense
            if (this.GetComponent<enHealth>())
                this.GetComponent<enHealth>().getDamaged(this.dmgtaken);
        }
    }
}
