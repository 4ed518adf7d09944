/*
 * Grows the object's scale every physics step, stops growing at limitRatio when limitScale is set,
 * and destroys it once x scale reaches maxX.
 */
using UnityEngine;

public class scaleObject : MonoBehaviour
{
    public Vector3 augmentRatio = new Vector3(0.1f, 0.1f, 0);
    public bool limitScale;
    public float limitRatio;
    public float maxX;

    bool keepGrowing;

    void Start()
    {
        keepGrowing = true;
    }
    void FixedUpdate()
    {
        if (keepGrowing)
        {
            // An increase of 0.1 at a 0.02 s step adds 0.002 per step, or 0.1 per second.
            this.transform.localScale += augmentRatio * Time.deltaTime;

            if (limitScale)
            {
                if (this.transform.localScale.x >= limitRatio)
                {
                    keepGrowing = false;
                }
            }
        }
        // An object that stops growing below maxX is never destroyed here.
        if (this.transform.localScale.x >= maxX)
        {
            Destroy(gameObject);
        }
    }
}
