using UnityEngine;

/// <summary>
/// Only one instance survives scene loads; a duplicate created when the menu scene reloads destroys
/// itself so the music does not restart or overlap.
/// </summary>
public class MusicPlayer : MonoBehaviour
{
    static MusicPlayer musicPlayer = null;
    public AudioClip menuClip;
    public AudioClip loseClip;
    public AudioClip winClip;
    public AudioClip level01Clip;

    AudioSource music;

    void Start()
    {
        if (musicPlayer != null && musicPlayer != this)
        {
            Destroy(gameObject);
        }
        else
        {
            musicPlayer = this;
            DontDestroyOnLoad(gameObject);
            music = GetComponent<AudioSource>();
            music.clip = menuClip;
            music.loop = true;
            music.Play();
        }
    }

    /// <summary>
    /// Build index picks the clip; any index above 3 logs a message and keeps whichever clip was
    /// already assigned. The clip already playing goes on; any other starts from its beginning.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        AudioClip playing = music.isPlaying ? music.clip : null;
        switch (level)
        {
            case 0: music.clip = menuClip; break;

            case 1: music.clip = loseClip; break;

            case 2: music.clip = winClip; break;

            case 3: music.clip = level01Clip; break;

            default: Debug.Log("No audio clip for this level exists!"); break;
        }
        if (music.clip == playing) return;
        music.Stop();
        music.loop = true;
        music.Play();
    }
}
