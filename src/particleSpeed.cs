/*
 * Gives the attached particle system its critical look on request by changing its simulation speed
 * or its single start color.
 */
using UnityEngine;

public class particleSpeed : MonoBehaviour
{
    public float speed;
    public float critSpeed;
    public Color critColor;

    ParticleSystem ps;

    // Start is called before the first frame update
    void Start()
    {
        ps=GetComponent<ParticleSystem>();
    }

    /// <summary>
    /// Uses the system cached in Start, so it must not be called before Start has run.
    /// </summary>
    public void setCritSpeed()
    {
        var main= ps.main;
        main.simulationSpeed=critSpeed;
    }

    public void setCritColor()
    {
        //change color
        var main=GetComponent<ParticleSystem>().main;
        main.startColor= new ParticleSystem.MinMaxGradient(critColor);
    }
}
