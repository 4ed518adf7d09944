using UnityEngine;

public class playSound : MonoBehaviour {

    public int sndID;
    private MusicManager musicManager;

	void Start () {
        musicManager = FindObjectOfType<MusicManager>();
        // The sound plays in both Start and OnEnable, so the first activation can play it twice.
        musicManager.playSE("SFX", sndID);
	}
    
    void OnEnable() {
        musicManager = FindObjectOfType<MusicManager>();
        musicManager.playSE("SFX", sndID);
    } 
}
