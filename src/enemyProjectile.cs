/*
 * Enemy shot that plays its firing sound when created, gives its damage and speed to other
 * scripts, and can remove itself after timedLife seconds.
 */
using UnityEngine;

public class enemyProjectile : MonoBehaviour {

    public int damage;
    public float speed;
    public float timedLife;
    public int fireSnd;
    public bool lifeIsTimed;

    private MusicManager musicManager;

    void Start () {
        musicManager = FindObjectOfType<MusicManager>();
        musicManager.playSE("SFX", fireSnd);

        // Without lifeIsTimed, the shot stays until destroyShot or another script removes it.
        if (lifeIsTimed)
            Invoke("destroyMe", this.timedLife);
    }

    public int getDamage() {
        return (this.damage);
    }

    public void destroyShot() {
        Destroy(gameObject);
    }

    void destroyMe() {
        Destroy(gameObject);
    }
}
