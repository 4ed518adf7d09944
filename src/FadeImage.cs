/*
 * Makes the attached Image pulse its alpha between about 0 and 1, stepping by alphaRate each
 * FixedUpdate while keeping the colour's RGB as read in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeImage : MonoBehaviour {
    public float alphaRate = 0.001f;

    private Color currentColor;
    private Color newColor;
    private float alpha;
    private Image pictureToFade;
    /// <summary>
    /// False at start, so the image first brightens from its starting alpha.
    /// </summary>
    private bool changeColors;

    // Use this for initialization
    void Start () {
        pictureToFade = GetComponent<Image>();
        currentColor = pictureToFade.color;
        alpha = currentColor.a;
	}
	
    void FixedUpdate()
    {
        if (changeColors)
        {
            alpha -= alphaRate;
            newColor = currentColor;
            newColor.a = alpha;
            pictureToFade.color = newColor;

            if (alpha <= 0)
            {
                changeColors = false;
            }
        }

        // Not an else: the step that ends a fade-out also runs this branch, so alpha starts rising
        // again in that same FixedUpdate.
        if (!changeColors)
        {
            alpha += alphaRate;
            newColor = currentColor;
            newColor.a = alpha;
            pictureToFade.color = newColor;
            if (alpha >= 1)
            {
                changeColors = true;
            }
        }

    }
}
