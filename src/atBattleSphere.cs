/*
 * Fires from a sphere's origin point: random single shots every physics step on its own, plus dual
 * and laser attacks that atBM01 calls on all of its spheres.
 */
using UnityEngine;

public class atBattleSphere : MonoBehaviour
{
    public GameObject projectile, laser, origin;
    /// <summary>
    /// dirs and angles pair by index: the shot drifting left at x -2 is turned -45 degrees, and the
    /// one drifting right is turned 45.
    /// </summary>
    float[] dirs = { -2f, 2f };
    Vector3[] angles = { new Vector3(0, 0, -45), new Vector3(0, 0, 45) };

    public float attackRate;

    void FixedUpdate()
    {
        // This is a per-step chance, so an attackRate of 0 stops independent fire.
        float ObjectsPerSecond = Time.deltaTime * attackRate;

        if (Random.value < ObjectsPerSecond)
        {
            singleAttack();
        }
    }

    public void singleAttack()
    {
        GameObject bullet1 = Instantiate(projectile, origin.transform.position, Quaternion.identity);
        bullet1.GetComponent<Rigidbody2D>().velocity = new Vector2(0,-bullet1.GetComponent<enemyProjectile>().speed);
    }

    public void dualAttack()
    {
        for (int i = 0; i < dirs.Length; i++)
        {
            GameObject bullet1 = Instantiate(projectile, origin.transform.position, Quaternion.Euler(angles[i]));
            bullet1.GetComponent<Rigidbody2D>().velocity = new Vector2(dirs[i], -bullet1.GetComponent<enemyProjectile>().speed);
        }
    }

    public void laserAttack()
    {
        GameObject laserFire = Instantiate(laser, origin.transform.position, Quaternion.identity);
        // Parenting to origin makes the laser follow the sphere as it moves and rotates.
        laserFire.transform.parent = origin.transform;
    }
}
