/*
 * Plays one sound effect shortly after start, singleSnd when isSingle is set and alertSnd
 * otherwise, by passing "SFX" to MusicManager.playSE.
 */
using UnityEngine;

public class warningSnd : MonoBehaviour
{
    private MusicManager musicManager;

    public int alertSnd;
    public int singleSnd;
    public bool isSingle;

    private void Start()
    {
        musicManager = FindObjectOfType<MusicManager>();
        Invoke("playSound", 0.05f);
    }

    private void playSound(){
        if (isSingle)
        {
            musicManager.playSE("SFX", singleSnd);
        }
        else{
            musicManager.playSE("SFX", alertSnd);
        }
    }

}
