/*
 * Plays sound sndID through the shared MusicManager each time the object is enabled, including
 * when it is first created active.
 */
using UnityEngine;

public class playSound : MonoBehaviour {

    public int sndID;
    private MusicManager musicManager;

	void Start () {
        musicManager = FindObjectOfType<MusicManager>();
	}
    
    void OnEnable() {
        musicManager = FindObjectOfType<MusicManager>();
        musicManager.playSE("SFX", sndID);
    } 
}
