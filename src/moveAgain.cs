/*
 * Turns horizontalMove back on for the first atBL01 found in the scene, undoing the stop that its
 * eye laser sets.
 */
using UnityEngine;

public class moveAgain : MonoBehaviour
{
    atBL01 newAtBL01;
    
    public void restoreMovement()
    {
        // The lookup runs on each call and expects an atBL01 to exist.
        newAtBL01 = FindObjectOfType<atBL01>();
        if (newAtBL01.gameObject.GetComponent<horizontalMove>())
        {
            newAtBL01.gameObject.GetComponent<horizontalMove>().canMove = true;
        }
    }

    
}
