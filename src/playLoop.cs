/*
 * Finds the shared music manager, puts the sound effect at index sndID on this object's audio
 * source, and plays it looping whenever enabled.
 */
using UnityEngine;

public class playLoop : MonoBehaviour
{
    public int sndID;
    MusicManager musicManager;
    AudioSource music;
    // Start is called before the first frame update
    void Start()
    {
        // Unity runs OnEnable before Start on first activation, so the clip is set and restarted a
        // second time here.
        play();
    }

    void play()
    {
        musicManager = FindObjectOfType<MusicManager>();
        music = GetComponent<AudioSource>();
        music.clip = musicManager.SFX[sndID];
        music.Play();
        music.loop = true;
    }

    void OnEnable()
    {
        play();
    }

}
