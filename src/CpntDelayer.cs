/*
 * Turns the assigned script component on delay seconds after this object starts, through one
 * Invoke call.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CpntDelayer : MonoBehaviour{
    public MonoBehaviour script;
    public float delay;

    void Start()
    {
        Invoke("enableCpnt", delay);
    }
    void enableCpnt()
    {
        script.enabled = true;
    }
}
