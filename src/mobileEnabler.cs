using UnityEngine;

public class mobileEnabler : MonoBehaviour
{
    public GameObject mobileControls;
    public GameObject desktopControls;

    // Start is called before the first frame update
    void Start()
    {
        // Always shows the mobile controls and hides the desktop controls.
        mobileControls.SetActive(true);
        desktopControls.SetActive(false);
    }
}
