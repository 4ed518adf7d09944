/*
 * Toggles the atBK01 boss's bombMod when the boss enters this trigger.
 */
using UnityEngine;

public class bombardManager : MonoBehaviour
{
    Vector3 dftRotation = new Vector3(0, 0, 0);

    void OnTriggerEnter2D(Collider2D collision)
    {
        atBK01 boss = collision.gameObject.GetComponent<atBK01>();

        if (boss)
        {
            // A pending bombard turns bombMod on and clears the request, so the next entry without
            // a new request turns it off and zeroes the boss's rotation.
            if (boss.beginBombing)
            {
                boss.bombMod.SetActive(true);
                boss.beginBombing = false;
            }
            else
            {
                boss.bombMod.SetActive(false);
                collision.gameObject.transform.eulerAngles = dftRotation;
            }
        }
    }
}
