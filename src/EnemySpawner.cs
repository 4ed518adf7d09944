/*
 * Moves a formation of enemy slots back and forth between the globalVars horizontal limits and
 * keeps the slots stocked. Each child transform is a slot, free while it has no children; a
 * spawned enemy is parented under a free slot and frees it again when destroyed. Refilling adds
 * one enemy per spawnInterval seconds through a self-scheduling Invoke, started in Start and again
 * whenever every slot is empty.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public GameObject enemyPrefab;
    public float speed;
    /// <summary>
    /// spawning interval in seconds
    /// </summary>
    public float spawnInterval;
    /// <summary>
    /// Full width used for bouncing: the edges are the position plus and minus half of it, so with
    /// 9.5 and x = 3 they are -1.75 and 7.75.
    /// </summary>
    public float formationWidth = 9.5f;
    public float formationHeight = 3.75f;

    private bool movingRight = true;
    private void Start()
    {
        spawnEnemyUntilFull();
    }

    private void FixedUpdate()
    {
        //block moving left and right
        if (movingRight)
        {
            transform.position += Vector3.right * speed * Time.deltaTime;
        }
        else
        {
            transform.position += Vector3.left * speed * Time.deltaTime;
        }

        float currentEdgeRight = (transform.position.x + 0.5f * formationWidth);
        float currentEdgeLeft = (transform.position.x - 0.5f * formationWidth);

        // The limits are checked after moving, so the formation can pass a limit by up to one
        // step's travel before it turns.
        if (currentEdgeLeft < globalVars.Instance.minX)
        {
            movingRight = true;
        }
        else if(currentEdgeRight > globalVars.Instance.maxX)
        {
            movingRight = false;
        }

        if (allMembersDead())
        {
            Debug.Log("Empty formation!");
            spawnEnemyUntilFull();
        }

    }

    void OnDrawGizmos()
    {
        Gizmos.DrawWireCube(new Vector3(transform.position.x, transform.position.y + 1.1f), new Vector3(formationWidth, formationHeight));
    }
    /// <summary>
    /// spawning all positions with enemies once
    /// </summary>
    private void spawnEnemies()
    {
        foreach (Transform position in transform)
        {
            GameObject enemy = Instantiate(enemyPrefab, position.transform.position, Quaternion.identity);
            enemy.transform.parent = position;
        }
    }
    /// <summary>
    /// spawned enemies with position once all previous enemies are dead
    /// adds enemies in a interval
    /// </summary>
    private void spawnEnemyUntilFull()
    {

        Transform freePosition = nextAvailablePosition();

        if (freePosition)
        {
            GameObject enemy = Instantiate(enemyPrefab, freePosition.position, Quaternion.identity);
            enemy.transform.parent = freePosition;
        }

        // Rechecked after spawning, so the chain stops once the last slot is filled.
        if (nextAvailablePosition())
        {
            Invoke("spawnEnemyUntilFull", spawnInterval);
        }

    }

    private bool allMembersDead()
    {
        foreach (Transform position in transform)
        {
            if (position.childCount > 0)
            {
                return false;
            }
        }
        return true;
    }

    private Transform nextAvailablePosition()
    {
        foreach (Transform position in transform)
        {
            if (position.childCount == 0)
            {
                return position;
            }
        }

        return null;
    }
}
