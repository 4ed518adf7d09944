/*
 * Music and sound-effect player that survives scene loads and plays everything through one
 * AudioSource. Start plays the first track. On each later scene load, the track is chosen by build
 * index from musicPieces and restarted only if it differs from the current clip. Scene 9 with an
 * empty slot instead stops the music and, one second later, plays the boss track named by that
 * scene's Boss. Other scripts call playSE to play one-shot clips on the same source.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class MusicManager : MonoBehaviour {

    public AudioClip[] musicPieces;
    public AudioClip[] bossPieces;
    public AudioClip[] SFX;
    public AudioClip[] HPSFX;

    private AudioSource music;
    private Scene scene;

    public bool changeMusic = true;

    /// <summary>
    /// Holds a single entry, which defaults to build index 0, so only that index gets a non-looping
    /// track unless the array is filled in.
    /// </summary>
    private int[] noLoopScenes = new int[1]; // scenes that should not have looped music

    void Awake() {
        DontDestroyOnLoad(gameObject);
    }

	void Start () {
        music = GetComponent<AudioSource>();
        scene = SceneManager.GetActiveScene();

        music.clip = musicPieces[0];
        music.Play();

        // Volume comes from saved prefs in every scene except the splash scene, which keeps the
        // AudioSource's own volume.
        if (scene.name != "00_Splash")
            music.volume = PlayerPrefsManager.GetMasterVolume();
    }

    void OnLevelWasLoaded(int level) {
        music.volume = PlayerPrefsManager.GetMasterVolume();
        
        // musicPieces needs a slot for every build index that can load. An empty slot counts as
        // false, which sends level 9 to the boss branch below.
        if (musicPieces[level] && changeMusic) {
            if(music.clip != musicPieces[level]) {
                music.clip = musicPieces[level];
                music.Play();
                music.loop = true;

                // disable looping music for the listed scenes
                foreach (int SI in noLoopScenes)  {
                    if (level == SI) {
                        music.loop = false;
                    }
                }
            }
        } else if (level == 9 && changeMusic) {
            music.Stop();
            // The one-second delay lets the boss scene create its Boss before setBossMusic
            // searches for it. If no Boss is found, the music stays stopped.
            Invoke("setBossMusic", 1.00f);
        }
    }

    private void setBossMusic() {
        
        if (FindObjectOfType<Boss>()) {
            Boss boss = FindObjectOfType<Boss>();
            // bossMusicType is used directly as an index, so it must be within the range of
            // bossPieces.
            int bossCode = boss.bossMusicType;
            music.clip = bossPieces[bossCode];
            music.Play();
            music.loop = true;
        }
    }

    public void SetVolume(float volume)
    {
        music.volume = volume;
    }

    public void StopMusic()
    {
        music.Stop();
    }

    /// <summary>
    /// type chooses the clip array and code the index into it. Any other type string plays nothing.
    /// One-shots play on the music source, so they follow its volume.
    /// </summary>
    public void playSE(string type, int code) {

        switch(type) {
            case "SFX":
               music.PlayOneShot(this.SFX[code]);
               break;

            case "HPSFX":
               music.PlayOneShot(this.HPSFX[code]);
               break;

           default:
               break;
        }
    }
}
