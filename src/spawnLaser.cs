/*
 * Whenever enabled, spawns one laser per entry in dirs at that horizontal offset and height above
 * this object, using dmgLaser for the first entry and laser for the rest; all are parented here so
 * OnDisable destroys them.
 */
using UnityEngine;

public class spawnLaser : MonoBehaviour {
    public GameObject dmgLaser;
    public GameObject laser;
    public float height;
    public float[] dirs;

    void spawnLasers() {
        GameObject shot1 = Instantiate(dmgLaser, new Vector2(transform.position.x + dirs[0], transform.position.y + height), Quaternion.identity);
        shot1.transform.parent = transform;
        for (int i = 1; i < dirs.Length; i++) {
            GameObject shot = Instantiate(laser, new Vector2(transform.position.x + dirs[i], transform.position.y + height), Quaternion.identity);
            shot.transform.parent = transform;
        }
    }

    private void OnEnable() {
        spawnLasers();
    }

    void OnDisable() {
        foreach (Transform laser in transform) {
            Destroy(laser.gameObject);
        }
    }
}
