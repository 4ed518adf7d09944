/*
 * Makes an object blink between random x positions at a fixed height: it waits standDuration,
 * fades out with telOut shown, jumps, then fades in with telIn shown. setNewTarget gates the cycle
 * so only one beginTeleport is scheduled at a time. Clearing canTeleport halts the cycle before
 * the next target is picked.
 */
using UnityEngine;

public class teleportMove : MonoBehaviour
{
    public GameObject telIn;
    public GameObject telOut;
    public bool canTeleport;
    public float standDuration, fadeDuration, alphaRate;

    bool setNewTarget, fadeIn, fadeOut;

    Color newColor;

    float padding;
    float minX;
    float maxX;
    float target;
    float alpha;

    void Start()
    {
        canTeleport = true;
        setNewTarget = true;
        fadeIn = false;
        fadeOut = false;

        newColor = GetComponent<SpriteRenderer>().color;

        alpha = newColor.a;

        determineBounds();
    }

    void FixedUpdate()
    {
        // calculateNexPnt clears setNewTarget in this same step, so one Invoke is queued per
        // cycle. teleport sets it again, so the next wait overlaps the fade-in and teleports come
        // standDuration plus fadeDuration apart.
        if (canTeleport && setNewTarget)
        {
            calculateNexPnt();
            Invoke("beginTeleport", standDuration);
        }

        if (fadeIn)
        {
            // The check comes before the step, so alpha can pass 1 by up to alphaRate; the rate
            // applies per physics step, not per second.
            if (alpha <= 1)
            {
                alpha += alphaRate;
                newColor.a = alpha;
                GetComponent<SpriteRenderer>().color = newColor;
            }
        }

        if (fadeOut)
        {
            if (alpha >= 0)
            {
                alpha -= alphaRate;
                newColor.a = alpha;
                GetComponent<SpriteRenderer>().color = newColor;

            }
        }
    }

    void determineBounds()
    {
        // Insetting the x range by half the width keeps the whole sprite inside the play field.
        padding = GetComponent<Renderer>().bounds.size.x / 2;
        
        minX = globalVars.Instance.minX + padding;
        maxX = globalVars.Instance.maxX - padding;
    }

    void calculateNexPnt()
    {
        target = Random.Range(minX, maxX);
        setNewTarget = false;
    }

    void beginTeleport()
    {
        telOut.SetActive(true);
        // The fade-out always starts from full opacity, whatever the current alpha.
        alpha = 1;
        fadeOut = true;
        Invoke("teleport", fadeDuration);
    }

    void teleport()
    {
        telOut.SetActive(false);
        alpha = 0;
        fadeOut = false;

        transform.position = new Vector2(target, transform.position.y);

        telIn.SetActive(true);
        fadeIn = true;
        Invoke("cancelTelIn", fadeDuration);

        setNewTarget = true;
    }

    void cancelTelIn()
    {
        telIn.SetActive(false);
        fadeIn = false;
        alpha = 1;        
    }
}
