/*
 * disableMe hides either this object or, when disableParent is set, its direct parent.
 */
using UnityEngine;

public class disableSelf : MonoBehaviour
{
    public bool disableParent;  //Disables the parent?

    public	void disableMe()
    {
        if(disableParent)
        {
            transform.parent.gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
