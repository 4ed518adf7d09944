/*
 * Places a planet at a random point inside the middle of the play area and drifts it toward one
 * randomly chosen direction marker. Awake positions it, Start picks the target, and Update moves
 * it each frame until it arrives, after which drifting stops for good.
 */
using UnityEngine;

public class planetDrift : MonoBehaviour
{
    public float speed;
    public GameObject[] directions;

    int rdmI=0;

    float maxX;
    float minX;
    float maxY;
    float minY;
    
    bool canDrift;
    bool targetReached=false;
    Vector3 target;

    private void Awake()
    {
        positionPlanet();
    }
    void Start()
    {
        setDirection();
    }

    private void Update()
    {
        if(canDrift)
        {
            if(!targetReached)
            {
                drift();
            }
            else
            {
                canDrift=false;
            }
        }
    }

    void positionPlanet()
    {
        // Each bound is pulled in by 20% of the full span, so a 0 to 10 range becomes 2 to 8 and
        // the planet lands in the middle 60%.
        minX =globalVars.Instance.minX+((globalVars.Instance.maxX - globalVars.Instance.minX)*0.2f);
        maxX = globalVars.Instance.maxX-((globalVars.Instance.maxX - globalVars.Instance.minX)*0.2f);
        minY = globalVars.Instance.minY+((globalVars.Instance.maxY - globalVars.Instance.minY)*0.2f);
        maxY = globalVars.Instance.maxY - ((globalVars.Instance.maxY - globalVars.Instance.minY)*0.2f);
        transform.position=new Vector2(Random.Range(minX, maxX), Random.Range(minY, maxY));
    }

    void setDirection()
    {
        // The int overload of Random.Range excludes its upper bound, so every entry of directions
        // can be picked; an empty array would throw.
        rdmI=Random.Range(0,directions.Length);
        // The target is copied from the marker once, so moving the marker later does not redirect
        // the planet.
        target = new Vector3(directions[rdmI].transform.position.x,directions[rdmI].transform.position.y,directions[rdmI].transform.position.z);
        canDrift=true;
    }

    void drift()
    {
        transform.position=Vector3.MoveTowards(transform.position, target, speed*Time.deltaTime);
        // Exact arrival is reached because MoveTowards returns the target itself once the
        // remaining distance fits in one step.
        if(transform.position==target) {targetReached=true;}
    }
}
