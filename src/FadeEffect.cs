/*
 * Fades an Image in over the first fadeInTime seconds of a level by lowering its alpha each frame,
 * then hides the object unless isSplash is set. For a splash screen, Start schedules FadeOut after
 * fadeOutStartsAt seconds, which sets a flag so that Update raises alpha again at the same rate on
 * every later frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeEffect : MonoBehaviour {

    public float fadeInTime;
    public float fadeOutStartsAt;

    private Image pictureToFade;

    public Color currentColor;
    public bool isSplash;
    private bool fadeChange;

    void Start() {
        pictureToFade = GetComponent<Image>();

        if (isSplash) {
            Invoke("FadeOut", fadeOutStartsAt);
        }
    }

    void Update () {
        if (Time.timeSinceLevelLoad < fadeInTime)
        {
            // The per-frame share of the fade. For example, with fadeInTime 2 and a 0.02 s frame,
            // alpha drops by 0.01, so a full fade from 1 takes about 2 seconds.
            float alphaChange = Time.deltaTime / fadeInTime;
            currentColor.a -= alphaChange;
            pictureToFade.color = currentColor;
        } else {
            if (!isSplash)
            {
                gameObject.SetActive(false);
            }
        }

        if (fadeChange)
        {
            float alphaChange = Time.deltaTime / fadeInTime;
            currentColor.a += alphaChange;
            pictureToFade.color = currentColor;
        }
    }

    void FadeOut()
    {
        fadeChange = true;
    }
}
