/*
 * Wraps Unity's PlayerPrefs in static setters and getters for volume, brightness, difficulty,
 * control scheme, language and fire mode. Each setter stores a value only inside its allowed
 * range; otherwise it logs an error and keeps the stored value. Each getter returns the
 * PlayerPrefs default of 0 for a key that was never set.
 */
using UnityEngine;

public class PlayerPrefsManager : MonoBehaviour {

	/// <summary>
	/// These strings are the storage keys. Changing one leaves values stored under the old name
	/// unreachable.
	/// </summary>
	const string MASTER_VOLUME_KEY = "master_volume";
    const string MASTER_BRIGHTNESS_KEY = "master_brightness";
    const string DIFFICULTY_KEY = "game_difficulty";
    const string MOBILE_KEY = "mobile_control";
    const string LANGUAGE_KEY = "master_language";
    const string FIRE_KEY = "fire_mode";

    public static void SetMasterVolume (float volume) {
		if(volume >= 0f && volume <= 1f) {
			PlayerPrefs.SetFloat(MASTER_VOLUME_KEY, volume);
		} else {
			Debug.LogError ("Master volume out of range.");
		}
	}

	public static float GetMasterVolume() {
		return PlayerPrefs.GetFloat(MASTER_VOLUME_KEY);
	}

    //Screen Brightness
    public static void SetBrightnessVolume(float brightness) {
		// Both ends count: 0.5 and 1.5 are stored, while 0.49 is logged and dropped.
		if(brightness >= 0.5f && brightness <= 1.5f) {

			PlayerPrefs.SetFloat(MASTER_BRIGHTNESS_KEY,brightness);
		
		} else {

			Debug.LogError ("Master brightness out of range.");
		}

	}

	public static float GetBrightnessVolume() {
        return PlayerPrefs.GetFloat(MASTER_BRIGHTNESS_KEY);
    }

    //Difficulty
    public static void SetGameDifficulty(int difficulty) {
        if ( difficulty >= 1 && difficulty <= 3 ) {

            PlayerPrefs.SetInt(DIFFICULTY_KEY, difficulty);

        } else {

            Debug.LogError("Difficulty setting out of range.");
        }

    }

    /// <summary>
    /// Returns 0 until SetGameDifficulty has stored a value, and 0 lies outside the 1–3 range that
    /// the setter accepts.
    /// </summary>
    public static int GetGameDifficulty() {
        return PlayerPrefs.GetInt(DIFFICULTY_KEY);
    }

    public static void SetMobileCtrl(int control) {
        if ( control >= 1 && control <= 5 ) {

            PlayerPrefs.SetInt(MOBILE_KEY, control);

        } else {

            Debug.LogError("Moible control setting out of range.");
        }
    }

    public static int GetMobileCtrl() {
        return PlayerPrefs.GetInt(MOBILE_KEY);
    }

    public static void SetGameLanguage(int language) {
        if ( language >= 1 && language <= 2 ) {

            PlayerPrefs.SetInt(LANGUAGE_KEY, language);

        } else {

            Debug.LogError("Language setting out of range.");
        }
    }

    public static int GetGameLanguage() {
        return PlayerPrefs.GetInt(LANGUAGE_KEY);
    }

    public static void SetFireMode(int fireMode) {

        if ( fireMode >= 1 && fireMode <= 2 ) {

            PlayerPrefs.SetInt(FIRE_KEY, fireMode);

        } else {

            Debug.LogError("Fire mode out of range.");
        }

    }

    public static int GetFireMode() {
        return PlayerPrefs.GetInt(FIRE_KEY);
    }

}
