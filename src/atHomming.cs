/*
 * Spawns copies of projectile at origin at random times, averaging about attackRate spawns per
 * second through the per-step chance in FixedUpdate.
 */
using UnityEngine;

public class atHomming : MonoBehaviour
{
 
    public GameObject projectile;
    public GameObject origin;
    public float attackRate;
 
    void FixedUpdate()
    {
        float atkChance = Time.deltaTime * attackRate;

        if (Random.value < atkChance)
        {
            hommingAttack();
        }
    }

    void hommingAttack()
    {
        Instantiate(projectile, origin.transform.position, Quaternion.identity);
    }
}
