using UnityEngine;

public class PlayerPrefsSetter : MonoBehaviour
{
    void Awake()
    {
        setFirstTimeConfig();
    }

    public void setFirstTimeConfig()
    {
        // A missing volume key counts as a first run, so all four defaults are written only then.
        if (!PlayerPrefs.HasKey("master_volume"))
        {
            PlayerPrefsManager.SetMasterVolume(0.75f);
            PlayerPrefsManager.SetGameDifficulty(1);
            PlayerPrefsManager.SetFireMode(2);
            PlayerPrefsManager.SetMobileCtrl(1);
        }
    }
}
