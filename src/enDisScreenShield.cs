/*
 * Keeps screenShield's active state matching this object's: shown on enable, hidden on disable.
 */
using UnityEngine;

public class enDisScreenShield : MonoBehaviour {
    public GameObject screenShield;

    private void OnEnable()
    {
        screenShield.SetActive(true);
    }

    private void OnDisable()
    {
        screenShield.SetActive(false);
    }
}
