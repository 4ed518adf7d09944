/*
 * enableDisable flips target between active and inactive using its own activeSelf flag, which
 * ignores its parents.
 */
using UnityEngine;

public class enableDisableGO : MonoBehaviour {
    public GameObject target;

    public void enableDisable(){
        
        if (target.activeSelf)
        {
            target.SetActive(false);
        }else{
            target.SetActive(true);
        }
    }
}
