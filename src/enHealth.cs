/*
 * Tracks an enemy's health and reacts to hits. Awake raises the starting health by a zone-based
 * bonus. Player shots and damage blasts that touch the enemy are sent to getDamaged, which flashes
 * the damage colour and plays a hit sound, or, once health reaches zero, starts either a simple
 * explosion or the boss death sequence.
 */
using UnityEngine;

public class enHealth : MonoBehaviour {

    public float health;
    public float damageTime;
    public int hitSnd;
    public int deathSnd;
    public int criticalHitSnd;
    public Color damageColor;
    public bool simpleDeath;

    private int extraHPstacks;
    private float bonusHPratio = 0.025f;

    private MusicManager musicManager;
    private ZoneManager zoneManager;
    private Color currentColor; //change color of damage

    void Awake () {
        musicManager = FindObjectOfType<MusicManager>();
        zoneManager = FindObjectOfType<ZoneManager>();
        // The colour is captured once, so restoreColor returns to it even after several
        // overlapping hits.
        currentColor = gameObject.GetComponent<SpriteRenderer>().color;

        extraHPstacks = zoneManager.calcExtraHP();
        // Each stack adds 2.5% of base health. For example, 100 health with 4 stacks gives 100 +
        // 100 * 0.025 * 4 = 110.
        health += health * bonusHPratio * extraHPstacks;

    }

    void OnTriggerEnter2D(Collider2D collision) {
        playerProjectile shot = collision.GetComponent<playerProjectile>();
        damageBlast blast = collision.GetComponent<damageBlast>();

        if(shot) {
            // A player shot is destroyed and then deals its damage. A blast deals damage but is
            // not removed here.
            rmvShot(shot);
        }
            
        if(blast) {
            getDamaged(blast.getDamage());
        }
    }

    public void getDamaged (float damage) {
        // Health is not clamped, so a hit such as the 9999 from bossExplosion leaves it negative.
        // Any value at or below zero counts as a kill.
        health -= damage;

        if(GetComponent<Animator>()) {
            GetComponent<Animator>().SetTrigger("dmgTrigger");
        }

        setDamageColor();
        Invoke("restoreColor", damageTime);

        if(health <= 0)
        {
            // simple destroy animation
            if(simpleDeath) {
                musicManager.playSE("SFX", deathSnd);

                if(GetComponent<simpleExplosion>())
                    GetComponent<simpleExplosion>().genExplosion();
                else
                    Debug.LogWarning("simpleExplosion script is missing");
            }
            else {
                if (GetComponent<bossExplosion>()) {
                    // boss and huge destroy animation
                    musicManager.playSE("SFX", criticalHitSnd);
                    // This only sets the flag. The death sequence itself runs in bossExplosion's
                    // FixedUpdate over the following steps.
                    GetComponent<bossExplosion>().startExplosion = true;
                }
                else
                    Debug.LogWarning("bossExplosion script is missing");
            }
        }
        else
            musicManager.playSE("SFX", hitSnd);
    }

    void rmvShot(playerProjectile shot) {
        shot.destroyShot();
        getDamaged(shot.getDamage());
    }

    void setDamageColor() {
        gameObject.GetComponent<SpriteRenderer>().color = damageColor;
    }

    void restoreColor() {
        gameObject.GetComponent<SpriteRenderer>().color = currentColor;
    }
}
