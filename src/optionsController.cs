/*
 * Drives the options screen. Start loads the slider and toggle from saved preferences, Update
 * previews the slider volume every frame, and saveAndExit stores both values before loading the
 * title scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsController : MonoBehaviour
{
    public Slider volumeSlider;
    public Toggle fireTogle;

    MusicManager musicManager;
    LevelManager levelManager;

    // Start is called before the first frame update
    void Start()
    {
        musicManager=FindObjectOfType<MusicManager>();
        levelManager=FindObjectOfType<LevelManager>();

        volumeSlider.value=PlayerPrefsManager.GetMasterVolume();

        if(PlayerPrefsManager.GetFireMode() == 1)
        {
            fireTogle.isOn=false;
        }
        else if(PlayerPrefsManager.GetFireMode() == 2)
        {
            fireTogle.isOn=true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Volume is heard at once but only persisted when saveAndExit runs.
        musicManager.SetVolume(volumeSlider.value);
    }

    public void saveAndExit()
    {
        PlayerPrefsManager.SetMasterVolume(volumeSlider.value);

        if(fireTogle.isOn)
        {
            PlayerPrefsManager.SetFireMode(2);
        }
        else
        {
            PlayerPrefsManager.SetFireMode(1);
        }
        levelManager.LoadLevel("01_Title");
    }

    public void setDefaults()
    {
        // Only the controls change; the values match the first-run defaults of volume 0.75 and
        // fire mode 2, and nothing is saved until saveAndExit.
        volumeSlider.value=0.75f;
        fireTogle.isOn=true;
    }
}
